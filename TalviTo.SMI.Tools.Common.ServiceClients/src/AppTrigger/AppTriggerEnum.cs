using System;

namespace TalviTo.SMI.Tools.Common.ServiceClients.AppTrigger
{
    /// <summary>
    /// Wraps Version11 trigger codes as ints for IAppTriggerEnumVersion. Each numbered class in
    /// this file has the same shape, with only the enum type differing, so a member added to one is
    /// normally added to all of them.
    /// </summary>
    public class AppTriggerEnumVersion11 : IAppTriggerEnumVersion
    {
        private Version11.AppTrigger value;
        public string Error { get; set; }

        /// <summary>
        /// Despite the name, this sets the wrapped trigger value. GetValue returns 0 until it has
        /// been called.
        /// </summary>
        public void AppStateEnumVersion11Wrapper(Version11.AppTrigger val)
        {
            this.value = val;
        }

        public int GetValue()
        {
            return (int)value;
        }

        /// <summary>
        /// An int with no matching trigger member is returned as its digits.
        /// </summary>
        public string GetValueString(int state)
        {
            return ((Version11.AppTrigger)state).ToString();
        }

        /// <summary>
        /// A failed parse leaves res at its default, so unrecognised or null text returns 0, which
        /// cannot be told apart from the trigger whose value is 0.
        /// </summary>
        public int GetValueFromString(string text)
        {
            Version11.AppTrigger res;
            Enum.TryParse(text, out res);
            return (int)res;
        }

        /// <summary>
        /// Trigger that tells assistant to use current fov locations to do a new scan
        /// </summary>
        /// <returns></returns>
        public int GetStartScanAreaSelection()
        {
            return ((int)Version11.AppTrigger.StartScanAreaSelection);
        }

        /// <summary>
        /// Trigger that tells assistant to use current fov locations to do a new scan
        /// </summary>
        /// <returns></returns>
        public int GetStartFovSelection()
        {
            return ((int)Version11.AppTrigger.StartFovSelection);
        }

        /// <summary>
        /// Trigger that tells app to continue the run. 
        /// </summary>
        /// <returns></returns>
        public int GetStartAwaitFovSelection()
        {
            return ((int)Version11.AppTrigger.StartAwaitFovSelection);
        }

        /// <summary>
        /// Trigger to move on to automation
        /// </summary>
        /// <returns></returns>
        public int GetStartAwaitCycling()
        {
            return ((int)Version11.AppTrigger.StartAwaitCycling);
        }

        /// <summary>
        /// Trigger to move to general Idle state
        /// </summary>
        /// <returns></returns>
        public int GetEnterIdle()
        {
            return ((int)Version11.AppTrigger.EnterIdle);
        }

        /// <summary>
        /// Triggers are resolved from the Version11 enum, so the same name can yield a different
        /// number in another version's class.
        /// </summary>
        public int GetStartLoadBottles()
        {
            return ((int)Version11.AppTrigger.StartLoadBottles);
        }
        public int GetStartValidateTrayTypeClean()
        {
            return ((int)Version11.AppTrigger.StartValidateTrayTypeClean);
        }

    }
    /// <summary>
    /// Same contract as the Version11 class, but resolves names through Version12.AppTrigger, whose
    /// numbers may differ.
    /// </summary>
    public class AppTriggerEnumVersion12 : IAppTriggerEnumVersion
    {
        private Version12.AppTrigger value;
        public string Error { get; set; }

        /// <summary>
        /// Sets the trigger held by this instance. Before it is called, the value is 0.
        /// </summary>
        public void AppStateEnumVersion11Wrapper(Version12.AppTrigger val)
        {
            this.value = val;
        }

        public int GetValue()
        {
            return (int)value;
        }

        public string GetValueString(int state)
        {
            return ((Version12.AppTrigger)state).ToString();
        }

        /// <summary>
        /// Parse failure returns 0 rather than throwing.
        /// </summary>
        public int GetValueFromString(string text)
        {
            Version12.AppTrigger res;
            Enum.TryParse(text, out res);
            return (int)res;
        }

        /// <summary>
        /// Trigger that tells assistant to use current fov locations to do a new scan
        /// </summary>
        /// <returns></returns>
        public int GetStartScanAreaSelection()
        {
            return ((int)Version12.AppTrigger.StartScanAreaSelection);
        }

        /// <summary>
        /// Trigger that tells assistant to use current fov locations to do a new scan
        /// </summary>
        /// <returns></returns>
        public int GetStartFovSelection()
        {
            return ((int)Version12.AppTrigger.StartFovSelection);
        }

        /// <summary>
        /// Trigger that tells app to continue the run. 
        /// </summary>
        /// <returns></returns>
        public int GetStartAwaitFovSelection()
        {
            return ((int)Version12.AppTrigger.StartAwaitFovSelection);
        }

        /// <summary>
        /// Trigger to move on to automation
        /// </summary>
        /// <returns></returns>
        public int GetStartAwaitCycling()
        {
            return ((int)Version12.AppTrigger.StartAwaitCycling);
        }

        /// <summary>
        /// Trigger to move to general Idle state
        /// </summary>
        /// <returns></returns>
        public int GetEnterIdle()
        {
            return ((int)Version12.AppTrigger.EnterIdle);
        }

        public int GetStartLoadBottles()
        {
            return ((int)Version12.AppTrigger.StartLoadBottles);
        }
        public int GetStartValidateTrayTypeClean()
        {
            return ((int)Version12.AppTrigger.StartValidateTrayTypeClean);
        }
    }
    /// <summary>
    /// Version13 variant. Callers must pick the class that matches the instrument software, because
    /// the int values are only meaningful within one enum.
    /// </summary>
    public class AppTriggerEnumVersion13 : IAppTriggerEnumVersion
    {
        private Version13.AppTrigger value;
        public string Error { get; set; }

        /// <summary>
        /// Sets the held trigger. The default before it is called is 0.
        /// </summary>
        public void AppStateEnumVersion11Wrapper(Version13.AppTrigger val)
        {
            this.value = val;
        }

        public int GetValue()
        {
            return (int)value;
        }

        public string GetValueString(int state)
        {
            return ((Version13.AppTrigger)state).ToString();
        }

        /// <summary>
        /// Unparsable text gives 0.
        /// </summary>
        public int GetValueFromString(string text)
        {
            Version13.AppTrigger res;
            Enum.TryParse(text, out res);
            return (int)res;
        }

        /// <summary>
        /// Trigger that tells assistant to use current fov locations to do a new scan
        /// </summary>
        /// <returns></returns>
        public int GetStartScanAreaSelection()
        {
            return ((int)Version13.AppTrigger.StartScanAreaSelection);
        }

        /// <summary>
        /// Trigger that tells assistant to use current fov locations to do a new scan
        /// </summary>
        /// <returns></returns>
        public int GetStartFovSelection()
        {
            return ((int)Version13.AppTrigger.StartFovSelection);
        }

        /// <summary>
        /// Trigger that tells app to continue the run. 
        /// </summary>
        /// <returns></returns>
        public int GetStartAwaitFovSelection()
        {
            return ((int)Version13.AppTrigger.StartAwaitFovSelection);
        }

        /// <summary>
        /// Trigger to move on to automation
        /// </summary>
        /// <returns></returns>
        public int GetStartAwaitCycling()
        {
            return ((int)Version13.AppTrigger.StartAwaitCycling);
        }

        /// <summary>
        /// Trigger to move to general Idle state
        /// </summary>
        /// <returns></returns>
        public int GetEnterIdle()
        {
            return ((int)Version13.AppTrigger.EnterIdle);
        }

        public int GetStartLoadBottles()
        {
            return ((int)Version13.AppTrigger.StartLoadBottles);
        }
        public int GetStartValidateTrayTypeClean()
        {
            return ((int)Version13.AppTrigger.StartValidateTrayTypeClean);
        }
    }

    /// <summary>
    /// Version14 variant of the same trigger mapping.
    /// </summary>
    public class AppTriggerEnumVersion14 : IAppTriggerEnumVersion
    {
        private Version14.AppTrigger value;
        public string Error { get; set; }

        public void AppStateEnumVersion11Wrapper(Version14.AppTrigger val)
        {
            this.value = val;
        }

        public int GetValue()
        {
            return (int)value;
        }

        public string GetValueString(int state)
        {
            return ((Version14.AppTrigger)state).ToString();
        }

        /// <summary>
        /// Unparsable text gives 0.
        /// </summary>
        public int GetValueFromString(string text)
        {
            Version14.AppTrigger res;
            Enum.TryParse(text, out res);
            return (int)res;
        }

        /// <summary>
        /// Trigger that tells assistant to use current fov locations to do a new scan
        /// </summary>
        /// <returns></returns>
        public int GetStartScanAreaSelection()
        {
            return ((int)Version14.AppTrigger.StartScanAreaSelection);
        }

        /// <summary>
        /// Trigger that tells assistant to use current fov locations to do a new scan
        /// </summary>
        /// <returns></returns>
        public int GetStartFovSelection()
        {
            return ((int)Version14.AppTrigger.StartFovSelection);
        }

        /// <summary>
        /// Trigger that tells app to continue the run. 
        /// </summary>
        /// <returns></returns>
        public int GetStartAwaitFovSelection()
        {
            return ((int)Version14.AppTrigger.StartAwaitFovSelection);
        }

        /// <summary>
        /// Trigger to move on to automation
        /// </summary>
        /// <returns></returns>
        public int GetStartAwaitCycling()
        {
            return ((int)Version14.AppTrigger.StartAwaitCycling);
        }

        /// <summary>
        /// Trigger to move to general Idle state
        /// </summary>
        /// <returns></returns>
        public int GetEnterIdle()
        {
            return ((int)Version14.AppTrigger.EnterIdle);
        }

        public int GetStartLoadBottles()
        {
            return ((int)Version14.AppTrigger.StartLoadBottles);
        }
        public int GetStartValidateTrayTypeClean()
        {
            return ((int)Version14.AppTrigger.StartValidateTrayTypeClean);
        }
    }

    /// <summary>
    /// Version15 variant of the same trigger mapping.
    /// </summary>
    public class AppTriggerEnumVersion15 : IAppTriggerEnumVersion
    {
        private Version15.AppTrigger value;
        public string Error { get; set; }

        public void AppStateEnumVersion11Wrapper(Version15.AppTrigger val)
        {
            this.value = val;
        }

        public int GetValue()
        {
            return (int)value;
        }

        public string GetValueString(int state)
        {
            return ((Version15.AppTrigger)state).ToString();
        }

        /// <summary>
        /// Unparsable text gives 0.
        /// </summary>
        public int GetValueFromString(string text)
        {
            Version15.AppTrigger res;
            Enum.TryParse(text, out res);
            return (int)res;
        }

        /// <summary>
        /// Trigger that tells assistant to use current fov locations to do a new scan
        /// </summary>
        /// <returns></returns>
        public int GetStartScanAreaSelection()
        {
            return ((int)Version15.AppTrigger.StartScanAreaSelection);
        }

        /// <summary>
        /// Trigger that tells assistant to use current fov locations to do a new scan
        /// </summary>
        /// <returns></returns>
        public int GetStartFovSelection()
        {
            return ((int)Version15.AppTrigger.StartFovSelection);
        }

        /// <summary>
        /// Trigger that tells app to continue the run. 
        /// </summary>
        /// <returns></returns>
        public int GetStartAwaitFovSelection()
        {
            return ((int)Version15.AppTrigger.StartAwaitFovSelection);
        }

        /// <summary>
        /// Trigger to move on to automation
        /// </summary>
        /// <returns></returns>
        public int GetStartAwaitCycling()
        {
            return ((int)Version15.AppTrigger.StartAwaitCycling);
        }

        /// <summary>
        /// Trigger to move to general Idle state
        /// </summary>
        /// <returns></returns>
        public int GetEnterIdle()
        {
            return ((int)Version15.AppTrigger.EnterIdle);
        }

        public int GetStartLoadBottles()
        {
            return ((int)Version15.AppTrigger.StartLoadBottles);
        }
        public int GetStartValidateTrayTypeClean()
        {
            return ((int)Version15.AppTrigger.StartValidateTrayTypeClean);
        }
    }


    /// <summary>
    /// Version20 variant. The numbering may differ from the 1x enums, so ints must not be mixed
    /// across classes.
    /// </summary>
    public class AppTriggerEnumVersion20 : IAppTriggerEnumVersion
    {
        private Version20.AppTrigger value;
        public string Error { get; set; }

        public void AppStateEnumVersion11Wrapper(Version20.AppTrigger val)
        {
            this.value = val;
        }

        public int GetValue()
        {
            return (int)value;
        }

        public string GetValueString(int state)
        {
            return ((Version20.AppTrigger)state).ToString();
        }

        /// <summary>
        /// Unparsable text gives 0.
        /// </summary>
        public int GetValueFromString(string text)
        {
            Version20.AppTrigger res;
            Enum.TryParse(text, out res);
            return (int)res;
        }

        /// <summary>
        /// Trigger that tells assistant to use current fov locations to do a new scan
        /// </summary>
        /// <returns></returns>
        public int GetStartScanAreaSelection()
        {
            return ((int)Version20.AppTrigger.StartScanAreaSelection);
        }

        /// <summary>
        /// Trigger that tells assistant to use current fov locations to do a new scan
        /// </summary>
        /// <returns></returns>
        public int GetStartFovSelection()
        {
            return ((int)Version20.AppTrigger.StartFovSelection);
        }

        /// <summary>
        /// Trigger that tells app to continue the run. 
        /// </summary>
        /// <returns></returns>
        public int GetStartAwaitFovSelection()
        {
            return ((int)Version20.AppTrigger.StartAwaitFovSelection);
        }

        /// <summary>
        /// Trigger to move on to automation
        /// </summary>
        /// <returns></returns>
        public int GetStartAwaitCycling()
        {
            return ((int)Version20.AppTrigger.StartAwaitCycling);
        }

        /// <summary>
        /// Trigger to move to general Idle state
        /// </summary>
        /// <returns></returns>
        public int GetEnterIdle()
        {
            return ((int)Version20.AppTrigger.EnterIdle);
        }

        public int GetStartLoadBottles()
        {
            return ((int)Version20.AppTrigger.StartLoadBottles);
        }
        public int GetStartValidateTrayTypeClean()
        {
            return ((int)Version20.AppTrigger.StartValidateTrayTypeClean);
        }
    }

    /// <summary>
    /// Version21 variant of the same trigger mapping.
    /// </summary>
    public class AppTriggerEnumVersion21 : IAppTriggerEnumVersion
    {
        private Version21.AppTrigger value;
        public string Error { get; set; }

        public void AppStateEnumVersion11Wrapper(Version21.AppTrigger val)
        {
            this.value = val;
        }

        public int GetValue()
        {
            return (int)value;
        }

        public string GetValueString(int state)
        {
            return ((Version21.AppTrigger)state).ToString();
        }

        /// <summary>
        /// Unparsable text gives 0.
        /// </summary>
        public int GetValueFromString(string text)
        {
            Version21.AppTrigger res;
            Enum.TryParse(text, out res);
            return (int)res;
        }

        /// <summary>
        /// Trigger that tells assistant to use current fov locations to do a new scan
        /// </summary>
        /// <returns></returns>
        public int GetStartScanAreaSelection()
        {
            return ((int)Version21.AppTrigger.StartScanAreaSelection);
        }

        /// <summary>
        /// Trigger that tells assistant to use current fov locations to do a new scan
        /// </summary>
        /// <returns></returns>
        public int GetStartFovSelection()
        {
            return ((int)Version21.AppTrigger.StartFovSelection);
        }

        /// <summary>
        /// Trigger that tells app to continue the run. 
        /// </summary>
        /// <returns></returns>
        public int GetStartAwaitFovSelection()
        {
            return ((int)Version21.AppTrigger.StartAwaitFovSelection);
        }

        /// <summary>
        /// Trigger to move on to automation
        /// </summary>
        /// <returns></returns>
        public int GetStartAwaitCycling()
        {
            return ((int)Version21.AppTrigger.StartAwaitCycling);
        }

        /// <summary>
        /// Trigger to move to general Idle state
        /// </summary>
        /// <returns></returns>
        public int GetEnterIdle()
        {
            return ((int)Version21.AppTrigger.EnterIdle);
        }

        public int GetStartLoadBottles()
        {
            return ((int)Version21.AppTrigger.StartLoadBottles);
        }
        public int GetStartValidateTrayTypeClean()
        {
            return ((int)Version21.AppTrigger.StartValidateTrayTypeClean);
        }
    }
}
