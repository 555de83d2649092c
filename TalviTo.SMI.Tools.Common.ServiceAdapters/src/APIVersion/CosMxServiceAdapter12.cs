namespace TalviTo.SMI.Tools.Common.APIVersion
{
    /// <summary>
    /// Routes of API 1.2: adds the run start state query.
    /// </summary>
    public class CosMxServiceAdapter12 : CosMxServiceAdapter11
    {
        public override string GetRunStartStateUrl => "api/state/run-start";
    }
}
