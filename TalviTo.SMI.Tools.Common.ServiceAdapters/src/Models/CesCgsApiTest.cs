namespace TalviTo.SMI.Tools.Common.ServiceAdapters.Models
{
    /// <summary>
    /// Contains the CES CGS API test parameters.
    /// </summary>
    public class CesCgsApiTest
    {
        /// <summary>
        /// Gets or sets CES CGS API test message type
        /// </summary>
        public AtoMxTestMessageType TestMessageType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether indicates if the BaseEvent
        /// should be surpressed.  If enabled, the events will not be published.
        /// </summary>
        public bool SuppressEvents { get; set; }
    }
}
