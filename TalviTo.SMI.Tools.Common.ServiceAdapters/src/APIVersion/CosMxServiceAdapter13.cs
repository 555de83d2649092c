namespace TalviTo.SMI.Tools.Common.APIVersion
{
    /// <summary>
    /// Routes of API 1.3: adds the tissue find and preview scan area queries.
    /// </summary>
    public class CosMxServiceAdapter13 : CosMxServiceAdapter12
    {
        public override string GetTissueFindScanAreaByFlowcellIdUrl => "api/flowcells/{0}/scan-area/tissue-find";
        public override string GetPreviewScanAreaByFlowcellIdUrl => "api/flowcells/{0}/scan-area/preview-scan";
    }
}
