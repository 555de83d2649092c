using TalviTo.SMI.Common.ServiceAdapters.Events;
using TalviTo.SMI.Tools.Common.ServiceAdapters.RunArtifactAdapters.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.RunArtifactAdapters
{
    /// <summary>
    /// Contract for scanning the data drive for run folders and collecting their artifact files.
    /// </summary>
    public interface IRunArtifactAdapter
    {
        RunArtifactSettings Settings { get; }
        string Error { get; set; }
        BaseEvent ArtifactEvent { get; set; }
        bool TryParseControlCenterRunId(string dataPath, out Guid runId);
        bool TrySearchFlowCelUpFrontScanningRoot(string rootPath, int slot, out string fcRootPath);
        bool TrySearchFlowCellSpatialProfilingRoot(string rootPath, int slot, out string fcRootPath);
        bool TryParseSlotIndex(string sequenceRootPath, out int slot);
        Task<List<DataDirectoryMetadata>> ScanDataDrive();
        Task<DataDirectoryMetadata> ScanDataFolder(DirectoryInfo dataDir);
        Task<List<AtoMxArtifactTag>> GetAtoMxArtifactTags(DirectoryInfo dataPathInfo);
        Task<List<int>> GetSlotsPresent(DirectoryInfo dataPathInfo);
        Task<Dictionary<Guid, List<DataDirectoryMetadata>>> GetControlCenterRunDataFolders(List<DataDirectoryMetadata> dataDriveDirectories);
        Task<List<RunSummaryArtifact>> GetRunSummaryArtifactsForFlowCell(string flowCellRoot);
        Task<Dictionary<int, List<RunSummaryArtifact>>> GetRunSummaryArtifactsForRun(string runRootPath);
        Task<List<PreviewScanArtifact>> GetPreviewScanArtifactsForFlowCell(string flowCellPreviewScanSlotRoot);
        Task<Dictionary<int, List<PreviewScanArtifact>>> GetPreviewScanArtifactsForRun(string runPreviewScanRoot);
        Task<List<Morphology2DArtifact>> GetMorphology2DArtifactsForFlowCell(string flowCellSpatialProfilingRoot);
        Task<Dictionary<int, List<Morphology2DArtifact>>> GetMorphology2DArtifactsForRun(string runSpatialProfilingRoot);
        Task<List<Morphology3DArtifact>> GetMorphology3DArtifactsForFlowCell(string flowCellSpatialProfilingRoot);
        Task<Dictionary<int, List<Morphology3DArtifact>>> GetMorphology3DArtifactsForRun(string runSpatialProfilingRoot);
        Task<List<SpotFileArtifact>> GetSpotFileArtifactsForFlowCell(string flowCellSpatialProfilingRoot);
        Task<Dictionary<int, List<SpotFileArtifact>>> GetSpotFileArtifactsForRun(string runSpatialProfilingRoot);
        Task<List<EncoderImageArtifact>> GetEncoderImageArtifactsForFlowCell(string flowCellSpatialProfilingRoot);
        Task<Dictionary<int, List<EncoderImageArtifact>>> GetEncoderImageArtifactsForRun(string runSpatialProfilingRoot);
        Task<List<EncoderMaskArtifact>> GetEncoderMaskArtifactsForFlowCell(string flowCellSpatialProfilingRoot);
        Task<Dictionary<int, List<EncoderMaskArtifact>>> GetEncoderMaskArtifactsForRun(string runSpatialProfilingRoot);
    }
}
