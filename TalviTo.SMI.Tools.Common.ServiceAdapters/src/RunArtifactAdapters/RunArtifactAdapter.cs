/*
 * Scans a data drive of instrument run folders and collects file artifacts of several kinds from
 * them, keyed by slot number. ScanDataDrive sorts each top-level folder into a type through
 * ScanDataFolder, which relies on TryParseControlCenterRunId, GetAtoMxArtifactTags and
 * GetSlotsPresent. GetControlCenterRunDataFolders then groups the Control Center folders by run
 * Guid. Each artifact kind has a ForFlowCell method that builds a list of artifact objects from
 * folder names in Settings, and a ForRun method that walks a run folder's children, keeps those
 * that TryParseSlotIndex accepts, and maps each slot number to that list. Progress goes out as
 * DoWorkState messages through ArtifactEvent.
 */
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using TalviTo.SMI.Common.ServiceAdapters.Events;
using TalviTo.SMI.Common.ServiceAdapters.Models;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Events;
using TalviTo.SMI.Tools.Common.ServiceAdapters.RunArtifactAdapters.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.RunArtifactAdapters
{
    /// <summary>
    /// Keeps no per-scan state apart from Error and the event object, so each public method reads
    /// the file system again on every call and returns new collections.
    /// </summary>
    public class RunArtifactAdapter : IRunArtifactAdapter
    {
        private readonly ILogger<RunArtifactAdapter> _logger;
        private readonly RunArtifactDataConverter _converter;

        /// <summary>
        /// Read once from options.Value in the constructor; every folder name, search pattern and
        /// the segment delimiter used by the parsing methods come from here.
        /// </summary>
        public RunArtifactSettings Settings { get; }
        /// <summary>
        /// Holds the message most recently passed to ReportError; starts as an empty string and is
        /// overwritten, not appended to, on each error.
        /// </summary>
        public string Error { get; set; } = "";
        public RunArtifactAdapter(IOptions<RunArtifactSettings> options, ILogger<RunArtifactAdapter> logger)
        {
            Settings = options.Value;
            _logger = logger;
            // The converter is rooted at the same DataDriveRoot that ScanDataDrive enumerates.
            _converter = new RunArtifactDataConverter(Settings.DataDriveRoot);

            // Created here so ReportInfo and ReportError have an event to raise before any caller
            // assigns one; after the public setter swaps in another BaseEvent, later reports go to
            // that one.
            ArtifactEvent = new RunArtifactEvent();
        }

        public BaseEvent ArtifactEvent { get; set; }

        /// <summary>
        /// Raises an Info DoWorkState on a thread-pool task and returns that task; showUser
        /// defaults to false, so progress lines are not flagged for the user unless asked. Callers
        /// in this class do not await it, so the message is raised at the same time as the work
        /// that produced it.
        /// </summary>
        private Task ReportInfo(string message, bool showUser = false)
        {
            return Task.Run(() =>
            {
                ArtifactEvent.TriggerEvent(new DoWorkState()
                {
                    LogEventType = LogEventType.Info,
                    Message = message,
                    ShowMessageToUser = showUser
                });
            });
        }

        /// <summary>
        /// Stores the message in Error before raising the event, so a handler that reads Error sees
        /// the same text; this method always flags the message ShowMessageToUser.
        /// </summary>
        private Task ReportError(string message)
        {
            return Task.Run(() =>
            {
                Error = message;
                ArtifactEvent.TriggerEvent(new DoWorkState()
                {
                    LogEventType = LogEventType.Error,
                    Message = message,
                    ShowMessageToUser = true
                });
            });
        }
        /// <summary>
        /// Splits the text on SMIRunDataDelimiter and returns the first segment that Guid.TryParse
        /// accepts. Because the whole string is split, a full path works as well as a bare folder
        /// name, and a Guid in an earlier segment wins over a later one. Guid.TryParse writes
        /// Guid.Empty on failure, so runId is Guid.Empty whenever the result is false. If the
        /// delimiter never occurs, the whole string is the only segment tried.
        /// </summary>
        public bool TryParseControlCenterRunId(string dataPath, out Guid runId)
        {
            bool result = false;
            runId = Guid.Empty;
            var splits = dataPath.Split(Settings.SMIRunDataDelimiter);
            foreach (var split in splits)
            {
                result = Guid.TryParse(split, out runId);
                if (result)
                {
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Looks for the folder of one slot beside an upfront scan. fcRootPath stays empty and the
        /// result is false when rootPath does not exist, no folder matches, or no sibling folder
        /// parses to the requested slot.
        /// </summary>
        public bool TrySearchFlowCelUpFrontScanningRoot(string rootPath, int slot, out string fcRootPath)
        {
            bool result = false;
            fcRootPath = "";

            var spatialProfilingRoot = new DirectoryInfo(rootPath);
            if (spatialProfilingRoot.Exists)
            {
                // Walks up two levels from the first folder named exactly PreviewScanFolderName
                // found anywhere under rootPath; the slot folders are expected as children of that
                // grandparent. When no such folder exists, the method returns false.
                var upfrontScanningDir = spatialProfilingRoot.EnumerateDirectories(Settings.PreviewScanFolderName, SearchOption.AllDirectories).Where(d => d.Name == Settings.PreviewScanFolderName).ToList().FirstOrDefault()?.Parent?.Parent;
                // Parent.Parent is null when the match sits too close to the file-system root; the
                // null check covers that case as well as a missing grandparent.
                if (upfrontScanningDir != null && upfrontScanningDir.Exists)
                {
                    // Example: if rootPath/A/B/S2/<PreviewScanFolderName> is the first match, B is
                    // the folder searched, and for slot 2 the result is the full path of
                    // rootPath/A/B/S2.
                    var directories = upfrontScanningDir.EnumerateDirectories().ToList();
                    foreach (var directory in directories)
                    {
                        // Child names go through TryParseSlotIndex, so names in the style of both
                        // "S2" and "Slot2" match slot 2. The first child in enumeration order that
                        // matches wins.
                        if (TryParseSlotIndex(directory.Name, out int parsedSlot))
                        {
                            if (parsedSlot == slot)
                            {
                                result = true;
                                fcRootPath = directory.FullName;
                                break;
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Runs the same search as TrySearchFlowCelUpFrontScanningRoot, but it starts from the
        /// first folder named exactly MorphologyFolderName. That folder's grandparent is scanned
        /// for a child whose slot equals slot. The local upfrontScanningDir here holds the
        /// morphology grandparent.
        /// </summary>
        public bool TrySearchFlowCellSpatialProfilingRoot(string rootPath, int slot, out string fcRootPath)
        {
            bool result = false;
            fcRootPath = "";

            var spatialProfilingRoot = new DirectoryInfo(rootPath);
            if (spatialProfilingRoot.Exists)
            {
                // ToList materialises every match in the whole tree under rootPath before
                // FirstOrDefault picks one, and which match comes first follows the file system's
                // enumeration order. The Where clause keeps only exact-name matches out of what
                // the search pattern returns.
                var upfrontScanningDir = spatialProfilingRoot.EnumerateDirectories(Settings.MorphologyFolderName, SearchOption.AllDirectories).Where(d => d.Name == Settings.MorphologyFolderName).ToList().FirstOrDefault()?.Parent?.Parent;
                if (upfrontScanningDir != null && upfrontScanningDir.Exists)
                {
                    var directories = upfrontScanningDir.EnumerateDirectories().ToList();
                    foreach (var directory in directories)
                    {
                        if (TryParseSlotIndex(directory.Name, out int parsedSlot))
                        {
                            if (parsedSlot == slot)
                            {
                                result = true;
                                fcRootPath = directory.FullName;
                                break;
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Accepts either a bare folder name or a longer path split on SMIRunDataDelimiter, and
        /// tries the segments from left to right. slot stays 0 when the result is false.
        /// </summary>
        public bool TryParseSlotIndex(string sequenceRootPath, out int slot)
        {
            bool result = false;
            slot = 0;

            // Matches any segment that contains an uppercase 'S' anywhere, not only at the start.
            // The first matching segment whose remainder after its prefix parses as an
            // integer wins. For example, "S3" or "Slot3" gives slot 3.
            Regex regex = new Regex(@"[S]"); //assume that there will be a 'S' for the slot
            var splits = sequenceRootPath.Split(Settings.SMIRunDataDelimiter);
            foreach (var split in splits)
            {
                if (regex.IsMatch(split))
                {
                    // A leading "Slot" prefix is dropped whole; otherwise exactly one character is
                    // dropped. Segments that contain 'S' but fail the parse are
                    // skipped, and the loop goes on to the next segment.
                    var slotDigits = split.StartsWith("Slot", StringComparison.Ordinal) ? split.Substring(4) : split.Substring(1);
                    // Trace: "XS3" contains 'S' but has no "Slot" prefix, so one character is
                    // dropped, "S3" fails Int32.TryParse, and the segment is skipped. "S-1" gives
                    // -1, because Int32.TryParse accepts a leading sign, so negative slot numbers
                    // can come out.
                    if (Int32.TryParse(slotDigits, out int a))
                    {
                        slot = a;
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Lists only the immediate children of DataDriveRoot and scans them one at a time, because
        /// ScanDataFolder is blocked on inside this pool task. The list has one entry per child
        /// folder, in enumeration order, Extraneous ones included.
        /// </summary>
        public Task<List<DataDirectoryMetadata>> ScanDataDrive()
        {
            return Task.Run(() =>
            {
                ReportInfo("Scanning data drive at: " + Settings.DataDriveRoot);

                List<DataDirectoryMetadata> dirList = new List<DataDirectoryMetadata>();
                // EnumerateDirectories throws DirectoryNotFoundException when DataDriveRoot does
                // not exist; nothing here catches it, so the returned task faults.
                DirectoryInfo root = new DirectoryInfo(Settings.DataDriveRoot);

                foreach (var directory in root.EnumerateDirectories())
                {
                    // GetResult rethrows the exception of a faulted folder scan directly, not
                    // wrapped in AggregateException, and that ends the whole drive scan.
                    DataDirectoryMetadata dirMetadata = ScanDataFolder(directory).GetAwaiter().GetResult();
                    dirList.Add(dirMetadata);
                }

                return dirList;
            });
        }

        /// <summary>
        /// Sorts one folder by its name alone. The name must contain SMIRunPrefix, and then a Guid
        /// segment decides between ControlCenter and DevApp; any other folder is Extraneous. Only
        /// ControlCenter folders get RunId, tags and slots filled in. For the other types those
        /// members keep whatever defaults DataDirectoryMetadata gives them.
        /// </summary>
        public Task<DataDirectoryMetadata> ScanDataFolder(DirectoryInfo dataDir)
        {
            return Task.Run(() =>
            {
                ReportInfo("Scanning data folder: " + dataDir.FullName);
                DataDirectoryMetadata dirMetadata = new DataDirectoryMetadata();
                dirMetadata.RootDirectoryInfo = dataDir;

                // string.Contains here is an ordinal, case-sensitive test, so a prefix in
                // different case makes the folder Extraneous.
                if (dataDir.Name.Contains(Settings.SMIRunPrefix))
                {
                    if (TryParseControlCenterRunId(dataDir.Name, out Guid runId))
                    {
                        dirMetadata.RunId = runId;
                        dirMetadata.DataDirectoryType = ArtifactTreeType.ControlCenter;

                        // Tags and slots both search the whole subtree of dataDir, so a large run
                        // folder is walked up to three times for tags and once or twice more for
                        // slots.
                        dirMetadata.AtoMxTags = GetAtoMxArtifactTags(dataDir).GetAwaiter().GetResult();

                        dirMetadata.SlotsPresent = GetSlotsPresent(dataDir).GetAwaiter().GetResult();
                    }
                    else
                    {
                        dirMetadata.DataDirectoryType = ArtifactTreeType.DevApp;
                    }
                }
                else
                {
                    dirMetadata.DataDirectoryType = ArtifactTreeType.Extraneous;
                }

                return dirMetadata;
            });
        }

        /// <summary>
        /// Tags come from wildcard folder-name matches anywhere below dataPathInfo, so any folder
        /// whose name merely contains PreviewScanFolderName, SpotFileFolderName or
        /// ProteinDataFolderName counts. Tags are added in a fixed order: PreviewScan,
        /// SpatialProfilingRNA, SpatialProfilingProtein. Several can be present together.
        /// </summary>
        public Task<List<AtoMxArtifactTag>> GetAtoMxArtifactTags(DirectoryInfo dataPathInfo)
        {
            return Task.Run(() =>
            {
                List<AtoMxArtifactTag> previewTags = new List<AtoMxArtifactTag>();

                var searchPattern = "*" + Settings.PreviewScanFolderName + "*";
                // Any stops at the first match, so each check ends as soon as one folder is found
                // rather than walking the full tree.
                var hasPreviewScanFolder = dataPathInfo.EnumerateDirectories(searchPattern, SearchOption.AllDirectories).Any();

                if (hasPreviewScanFolder)
                {
                    previewTags.Add(AtoMxArtifactTag.PreviewScan);
                }

                searchPattern = "*" + Settings.SpotFileFolderName + "*";
                var hasSpotFileFolder = dataPathInfo.EnumerateDirectories(searchPattern, SearchOption.AllDirectories).Any();

                if (hasSpotFileFolder)
                {
                    previewTags.Add(AtoMxArtifactTag.SpatialProfilingRNA);
                }

                searchPattern = "*" + Settings.ProteinDataFolderName + "*";
                var hasProteinDataFolder = dataPathInfo.EnumerateDirectories(searchPattern, SearchOption.AllDirectories).Any();

                if (hasProteinDataFolder)
                {
                    previewTags.Add(AtoMxArtifactTag.SpatialProfilingProtein);
                }

                // Ancillary is added only when none of the three folders was found, so it never
                // appears alongside another tag and the list is never empty. Example: a run with
                // only a protein folder gets just SpatialProfilingProtein.
                if (!hasPreviewScanFolder && !(hasSpotFileFolder || hasProteinDataFolder))
                {
                    previewTags.Add(AtoMxArtifactTag.Ancillary);
                }
                return previewTags;
            });
        }
        /// <summary>
        /// Reads slot folders under TimestampDirRelative below the first folder whose name contains
        /// PreviewScanFolderName. Only when no such folder exists at all does it try the same with
        /// MorphologyFolderName. If a preview folder exists but its timestamp path does not, the
        /// result is empty and the morphology branch is not tried.
        /// </summary>
        public Task<List<int>> GetSlotsPresent(DirectoryInfo dataPathInfo)
        {
            return Task.Run(() =>
            {
                List<int> retVal = new List<int>();
                var searchPattern = "*" + Settings.PreviewScanFolderName + "*";

                var previewFolder = dataPathInfo.EnumerateDirectories(searchPattern, SearchOption.AllDirectories).ToList();
                if (previewFolder.Any())
                {
                    // Only the first folder from the enumeration is used. Path.Combine appends
                    // TimestampDirRelative to it, so that setting is read as a path relative to
                    // the preview folder.
                    var timestampScanDir = new DirectoryInfo(Path.Combine(previewFolder.First().FullName, Settings.TimestampDirRelative));
                    var slotFolders = timestampScanDir.Exists ? timestampScanDir.EnumerateDirectories().ToList() : new List<DirectoryInfo>();

                    //Folders will be S1,S2,S3,S4,or Slot1,Slot2,Slot3,Slot4
                    foreach (var slotFolder in slotFolders)
                    {
                        // Names that TryParseSlotIndex rejects are skipped. The list is not
                        // de-duplicated, so folders "S1" and "Slot1" together add 1 twice.
                        if (TryParseSlotIndex(slotFolder.Name, out int slotNum))
                        {
                            retVal.Add(slotNum);
                        }
                    }
                }
                else
                {
                    // Reached only when no folder name below dataPathInfo contains
                    // PreviewScanFolderName; the same timestamp-folder lookup then runs from the
                    // first morphology match.
                    searchPattern = "*" + Settings.MorphologyFolderName + "*";
                    previewFolder = dataPathInfo.EnumerateDirectories(searchPattern, SearchOption.AllDirectories).ToList();
                    if (previewFolder.Any())
                    {
                        var timestampScanDir = new DirectoryInfo(Path.Combine(previewFolder.First().FullName, Settings.TimestampDirRelative));
                        var slotFolders = timestampScanDir.Exists ? timestampScanDir.EnumerateDirectories().ToList() : new List<DirectoryInfo>();

                        //Folders will be S1,S2,S3,S4,or Slot1,Slot2,Slot3,Slot4
                        foreach (var slotFolder in slotFolders)
                        {
                            if (TryParseSlotIndex(slotFolder.Name, out int slotNum))
                            {
                                retVal.Add(slotNum);
                            }
                        }
                    }
                }
                return retVal;
            });
        }
        /// <summary>
        /// Groups the ControlCenter entries by RunId, so several folders that carry the same run
        /// Guid end up in one list, in their input order. DevApp and Extraneous entries are
        /// ignored, and the dictionary is empty when no ControlCenter folder exists.
        /// </summary>
        public async Task<Dictionary<Guid, List<DataDirectoryMetadata>>> GetControlCenterRunDataFolders(List<DataDirectoryMetadata> dataDriveDirectories)
        {
            ReportInfo("Getting Control Center run folders...");

            Dictionary<Guid, List<DataDirectoryMetadata>> runMap = new Dictionary<Guid, List<DataDirectoryMetadata>>();

            //assume we want a fresh scan and tagging
            if (dataDriveDirectories == null || dataDriveDirectories.Count == 0)
            {
                // An empty list is therefore not read as "no folders"; it causes a full rescan of
                // DataDriveRoot, the same as null.
                dataDriveDirectories = await ScanDataDrive();
            }

            var ccDirectories = dataDriveDirectories.Where(d => d.DataDirectoryType == ArtifactTreeType.ControlCenter).ToList();
            if (ccDirectories.Any())
            {
                foreach (var ccDir in ccDirectories)
                {
                    // The first folder seen for a run creates its list; later folders with the
                    // same RunId are appended to it.
                    if (runMap.Keys.Contains(ccDir.RunId))
                    {
                        runMap[ccDir.RunId].Add(ccDir);
                    }
                    else
                    {
                        List<DataDirectoryMetadata> dirs = new List<DataDirectoryMetadata>();
                        dirs.Add(ccDir);
                        runMap.Add(ccDir.RunId, dirs);
                    }
                }
            }

            return runMap;
        }

        /// <summary>
        /// Collects every file at any depth under RunSummaryFolderName in the flow cell folder,
        /// then every file under RunLevelLogsFolderName in the flow cell's parent. Because the
        /// second folder sits beside the flow cell folders, GetRunSummaryArtifactsForRun adds the
        /// same run-level log files to every slot's list. Either folder may be missing; each is
        /// checked on its own.
        /// </summary>
        public Task<List<RunSummaryArtifact>> GetRunSummaryArtifactsForFlowCell(string flowCellRoot)
        {
            return Task.Run(() =>
            {
                ReportInfo("Collecting RunSummary artifacts for path: " + flowCellRoot);

                List<RunSummaryArtifact> runSummaryArtifacts = new List<RunSummaryArtifact>();

                DirectoryInfo runSummaryDirInfo = new DirectoryInfo(Path.Combine(flowCellRoot, Settings.RunSummaryFolderName));
                if (runSummaryDirInfo.Exists)
                {
                    foreach (var sumFile in runSummaryDirInfo.GetFiles("*", SearchOption.AllDirectories))
                    {
                        RunSummaryArtifact runSummaryArtifact = new RunSummaryArtifact(sumFile.FullName);
                        runSummaryArtifacts.Add(runSummaryArtifact);
                    }
                }

                // Path.Combine keeps the "..\" segment as written and DirectoryInfo normalises it
                // to the parent, so for run/S1 this reads run/<RunLevelLogsFolderName>.
                DirectoryInfo runLogDirinfo = new DirectoryInfo(Path.Combine(flowCellRoot, @"..\", Settings.RunLevelLogsFolderName));
                if (runLogDirinfo.Exists)
                {
                    foreach (var sumFile in runLogDirinfo.GetFiles("*", SearchOption.AllDirectories))
                    {
                        RunSummaryArtifact runSummaryArtifact = new RunSummaryArtifact(sumFile.FullName);
                        runSummaryArtifacts.Add(runSummaryArtifact);
                    }
                }

                return runSummaryArtifacts;
            });
        }

        /// <summary>
        /// Each immediate child of runRootPath whose name parses as a slot becomes one key, and the
        /// flow cells are awaited one after another. Two children that parse to the same slot, such
        /// as "S1" and "Slot1", make Dictionary.Add throw ArgumentException. A missing runRootPath
        /// gives an empty dictionary.
        /// </summary>
        public async Task<Dictionary<int, List<RunSummaryArtifact>>> GetRunSummaryArtifactsForRun(string runRootPath)
        {
            Dictionary<int, List<RunSummaryArtifact>> outDict = new Dictionary<int, List<RunSummaryArtifact>>();

            DirectoryInfo runRoot = new DirectoryInfo(runRootPath);
            if (runRoot.Exists)
            {
                var flowCellFolders = runRoot.EnumerateDirectories().ToList();
                foreach (var fcRootPath in flowCellFolders)
                {
                    if (TryParseSlotIndex(fcRootPath.Name, out int slot))
                    {
                        var runSumartifacts = await GetRunSummaryArtifactsForFlowCell(fcRootPath.FullName);
                        outDict.Add(slot, runSumartifacts);
                    }
                }
            }

            return outDict;
        }

        /// <summary>
        /// Treats the argument as one slot folder. Images are only the files directly inside
        /// PreviewScanFolderName/ImageFolderName; subfolders there are not read.
        /// </summary>
        public Task<List<PreviewScanArtifact>> GetPreviewScanArtifactsForFlowCell(string flowCellPreviewScanSlotRoot)
        {
            return Task.Run(() =>
            {
                List<PreviewScanArtifact> previewScanArtifacts = new List<PreviewScanArtifact>();

                DirectoryInfo previewScanDir = new DirectoryInfo(Path.Combine(flowCellPreviewScanSlotRoot, Settings.PreviewScanFolderName, Settings.ImageFolderName));

                ReportInfo("Collecting RunSummary artifacts for path: " + flowCellPreviewScanSlotRoot);

                if (previewScanDir.Exists)
                {
                    foreach (var psImgFilePath in previewScanDir.EnumerateFiles())
                    {
                        PreviewScanArtifact previewScanArtifact = new PreviewScanArtifact(psImgFilePath.FullName);
                        previewScanArtifacts.Add(previewScanArtifact);
                    }

                    // FOV files are read only when the image folder exists, so without it they are
                    // not collected even if present. Only files matching
                    // PreviewScanFovsFileSearchPattern directly in PreviewScanFovsFileDirRelative
                    // count.
                    DirectoryInfo fovFileDir = new DirectoryInfo(Path.Combine(flowCellPreviewScanSlotRoot, Settings.PreviewScanFovsFileDirRelative));
                    if (fovFileDir.Exists)
                    {
                        foreach(var fovFile in fovFileDir.EnumerateFiles(Settings.PreviewScanFovsFileSearchPattern,SearchOption.TopDirectoryOnly))
                        {
                            PreviewScanArtifact previewScanArtifact = new PreviewScanArtifact(fovFile.FullName);
                            previewScanArtifacts.Add(previewScanArtifact);
                        }
                    }
                }

                return previewScanArtifacts;
            });
        }

        /// <summary>
        /// Only children whose names parse as slot numbers are read. Each one's artifacts are
        /// awaited in turn and stored under that slot, so duplicate slot numbers throw from
        /// Dictionary.Add here too.
        /// </summary>
        public async Task<Dictionary<int, List<PreviewScanArtifact>>> GetPreviewScanArtifactsForRun(string runPreviewScanRoot)
        {
            Dictionary<int, List<PreviewScanArtifact>> outDict = new Dictionary<int, List<PreviewScanArtifact>>();

            DirectoryInfo previewScanRootDir = new DirectoryInfo(runPreviewScanRoot);
            if (previewScanRootDir.Exists)
            {
                var flowCellFolders = previewScanRootDir.EnumerateDirectories().ToList();
                foreach (var fcRootPath in flowCellFolders)
                {
                    if (TryParseSlotIndex(fcRootPath.Name, out int slot))
                    {
                        var imgArtifacts = await GetPreviewScanArtifactsForFlowCell(fcRootPath.FullName);
                        outDict.Add(slot, imgArtifacts);
                    }
                }
            }
            return outDict;
        }

        /// <summary>
        /// Reads only when both MorphologyFolderName and its MorphologyCellOverlayFolderName
        /// subfolder exist; without the overlay folder the result is empty, even if other
        /// morphology files are present. It gathers every file at any depth under the morphology
        /// folder plus the matching FOV files, then drops the 3D ones.
        /// </summary>
        public Task<List<Morphology2DArtifact>> GetMorphology2DArtifactsForFlowCell(string flowCellSpatialProfilingRoot)
        {
            return Task.Run(() =>
            {
                ReportInfo("Collecting Morphology2D artifacts for path: " + flowCellSpatialProfilingRoot);

                List<Morphology2DArtifact> morphology2DArtifacts = new List<Morphology2DArtifact>();

                var folder = Path.Combine(flowCellSpatialProfilingRoot, Settings.MorphologyFolderName);
                var overlayFoldeer = Path.Combine(flowCellSpatialProfilingRoot, Settings.MorphologyFolderName, Settings.MorphologyCellOverlayFolderName);
                DirectoryInfo morphologyDir = new DirectoryInfo(folder);
                DirectoryInfo overlaysDir = new DirectoryInfo(overlayFoldeer);
                List<string> morphologyArtifactPaths = new List<string>();

                if (morphologyDir.Exists && overlaysDir.Exists)
                {
                    DirectoryInfo morphology2DRootDirInfo = new DirectoryInfo(Path.Combine(flowCellSpatialProfilingRoot, Settings.MorphologyFolderName));
                    if (morphology2DRootDirInfo.Exists)
                    {
                        //this will get all the '2d' artifacts (including the '3d' artifacts, which are filtered out later
                        foreach (var morphology2DFiles in morphology2DRootDirInfo.GetFiles("*", SearchOption.AllDirectories))
                        {
                            morphologyArtifactPaths.Add(morphology2DFiles.FullName);
                        }

                        DirectoryInfo fovFileDirInfo = new DirectoryInfo(Path.Combine(flowCellSpatialProfilingRoot, Settings.MorphologyFovsFileDirRelative));
                        if (fovFileDirInfo.Exists)
                        {
                            // FOV files are taken only from the top level of
                            // MorphologyFovsFileDirRelative, matched by
                            // MorphologyFovsFileSearchPattern.
                            var fovFile = fovFileDirInfo.EnumerateFiles(Settings.MorphologyFovsFileSearchPattern).ToList();
                            if (fovFile.Any())
                            {
                                foreach(var fov in fovFile)
                                {
                                    morphologyArtifactPaths.Add(fov.FullName);
                                }
                            }
                        }

                        //filter out the 3D artifacts, which are in their own folder
                        morphologyArtifactPaths = morphologyArtifactPaths.Where(a => !a.Contains(Settings.Morphology3DFolderName)).ToList();

                        // The filter is a plain, case-sensitive substring test on the full path
                        // text. Any file whose path contains Morphology3DFolderName anywhere, FOV
                        // files and the flowCellSpatialProfilingRoot part included, is left out.
                        foreach(var artifactPath in morphologyArtifactPaths)
                        {
                            var m2dArtifact = new Morphology2DArtifact(artifactPath);
                            morphology2DArtifacts.Add(m2dArtifact);
                        }
                    }
                }

                return morphology2DArtifacts;
            });
        }

        /// <summary>
        /// Uses the same slot walk as the other ForRun methods. A slot folder without the overlay
        /// subfolder still gets a key, mapped to an empty list.
        /// </summary>
        public async Task<Dictionary<int, List<Morphology2DArtifact>>> GetMorphology2DArtifactsForRun(string runSpatialProfilingRoot)
        {

            Dictionary<int, List<Morphology2DArtifact>> outDict = new Dictionary<int, List<Morphology2DArtifact>>();
            DirectoryInfo spatialProfilingRootDir = new DirectoryInfo(runSpatialProfilingRoot);

            if (spatialProfilingRootDir.Exists)
            {
                var flowCellFolders = spatialProfilingRootDir.EnumerateDirectories().ToList();
                foreach (var fcRootPath in flowCellFolders)
                {
                    if (TryParseSlotIndex(fcRootPath.Name, out int slot))
                    {
                        var artifacts = await GetMorphology2DArtifactsForFlowCell(fcRootPath.FullName);
                        outDict.Add(slot, artifacts);
                    }
                }
            }
            return outDict;
        }

        /// <summary>
        /// Takes every file at any depth under MorphologyFolderName/Morphology3DFolderName, the
        /// files the 2D collector drops. Unlike the 2D collector, it does not need the overlay
        /// folder.
        /// </summary>
        public Task<List<Morphology3DArtifact>> GetMorphology3DArtifactsForFlowCell(string flowCellSpatialProfilingRoot)
        {
            return Task.Run(() =>
            {
                ReportInfo("Collecting Morphology3D artifacts for path: " + flowCellSpatialProfilingRoot);

                List<Morphology3DArtifact> morphology3DArtifacts = new List<Morphology3DArtifact>();

                DirectoryInfo morphology3DRootDirInfo = new DirectoryInfo(Path.Combine(flowCellSpatialProfilingRoot, Settings.MorphologyFolderName, Settings.Morphology3DFolderName));
                if (morphology3DRootDirInfo.Exists)
                {
                    //Get all the 3D artifacts
                    foreach (var morphology3DFiles in morphology3DRootDirInfo.EnumerateFiles("*", SearchOption.AllDirectories))
                    {
                        var m3dArtifact = new Morphology3DArtifact(morphology3DFiles.FullName);
                        morphology3DArtifacts.Add(m3dArtifact);
                    }
                }

                return morphology3DArtifacts;
            });
        }

        /// <summary>
        /// Keys are the parsed slot numbers, not folder names, so a folder "S2" and a folder
        /// "Slot2" would both map to key 2.
        /// </summary>
        public async Task<Dictionary<int, List<Morphology3DArtifact>>> GetMorphology3DArtifactsForRun(string runSpatialProfilingRoot)
        {
            Dictionary<int, List<Morphology3DArtifact>> outDict = new Dictionary<int, List<Morphology3DArtifact>>();
            DirectoryInfo spatialProfilingRootDir = new DirectoryInfo(runSpatialProfilingRoot);

            if (spatialProfilingRootDir.Exists)
            {
                var flowCellFolders = spatialProfilingRootDir.EnumerateDirectories().ToList();
                foreach (var fcRootPath in flowCellFolders)
                {
                    if (TryParseSlotIndex(fcRootPath.Name, out int slot))
                    {
                        var artifacts = await GetMorphology3DArtifactsForFlowCell(fcRootPath.FullName);
                        outDict.Add(slot, artifacts);
                    }
                }
            }
            return outDict;
        }

        /// <summary>
        /// Merges two sources into one list: every file at any depth under SpotFileFolderName, then
        /// files matching ProjectionFilterSearchPattern at any depth under ProjectionFolderName.
        /// The two folders are checked on their own, so either may be missing.
        /// </summary>
        public Task<List<SpotFileArtifact>> GetSpotFileArtifactsForFlowCell(string flowCellSpatialProfilingRoot)
        {
            return Task.Run(() =>
            {
                ReportInfo("Collecting SpotFIle artifacts for path: " + flowCellSpatialProfilingRoot);

                List<SpotFileArtifact> spotFileArtifacts = new List<SpotFileArtifact>();

                DirectoryInfo spotFileDir = new DirectoryInfo(Path.Combine(flowCellSpatialProfilingRoot, Settings.SpotFileFolderName));
                if (spotFileDir.Exists)
                {
                    foreach (var sumFile in spotFileDir.EnumerateFiles("*", SearchOption.AllDirectories))
                    {
                        SpotFileArtifact spotFileArtifact = new SpotFileArtifact(sumFile.FullName);
                        spotFileArtifacts.Add(spotFileArtifact);
                    }
                }

                DirectoryInfo projectionFiltersDir = new DirectoryInfo(Path.Combine(flowCellSpatialProfilingRoot, Settings.ProjectionFolderName));
                if (projectionFiltersDir.Exists)
                {
                    foreach (var sumFile in projectionFiltersDir.GetFiles(Settings.ProjectionFilterSearchPattern, SearchOption.AllDirectories))
                    {
                        SpotFileArtifact spotFileArtifact = new SpotFileArtifact(sumFile.FullName);
                        spotFileArtifacts.Add(spotFileArtifact);
                    }
                }

                return spotFileArtifacts;
            });
        }

        /// <summary>
        /// Slot folders are visited in enumeration order, and that order only sets the order in
        /// which keys are added to the dictionary.
        /// </summary>
        public async Task<Dictionary<int, List<SpotFileArtifact>>> GetSpotFileArtifactsForRun(string runSpatialProfilingRoot)
        {
            Dictionary<int, List<SpotFileArtifact>> outDict = new Dictionary<int, List<SpotFileArtifact>>();
            DirectoryInfo spatialProfilingRootDir = new DirectoryInfo(runSpatialProfilingRoot);

            if (spatialProfilingRootDir.Exists)
            {
                var flowCellFolders = spatialProfilingRootDir.EnumerateDirectories().ToList();
                foreach (var fcRootPath in flowCellFolders)
                {
                    if (TryParseSlotIndex(fcRootPath.Name, out int slot))
                    {
                        var artifacts = await GetSpotFileArtifactsForFlowCell(fcRootPath.FullName);
                        outDict.Add(slot, artifacts);
                    }
                }
            }
            return outDict;
        }

        /// <summary>
        /// Looks only at top-level subfolders of ProteinDataFolderName whose names begin with
        /// "FOV". Within each, it takes every file at any depth under EncoderImageFolderName. FOV
        /// folders without that subfolder add nothing.
        /// </summary>
        public Task<List<EncoderImageArtifact>> GetEncoderImageArtifactsForFlowCell(string flowCellSpatialProfilingRoot)
        {
            return Task.Run(() =>
            {
                ReportInfo("Collecting EncodeImage  artifacts for path: " + flowCellSpatialProfilingRoot);

                List<EncoderImageArtifact> encoderImageArtifacts = new List<EncoderImageArtifact>();

                DirectoryInfo proteinDataDir = new DirectoryInfo(Path.Combine(flowCellSpatialProfilingRoot, Settings.ProteinDataFolderName));
                if (proteinDataDir.Exists)
                {
                    var fovFolders = proteinDataDir.GetDirectories("FOV*", SearchOption.TopDirectoryOnly).ToList();
                    foreach (var fovFolder in fovFolders)
                    {
                        DirectoryInfo encoderDir = new DirectoryInfo(Path.Combine(fovFolder.FullName, Settings.EncoderImageFolderName));
                        if (encoderDir.Exists)
                        {
                            var encoderImgFiles = encoderDir.GetFiles("*", SearchOption.AllDirectories).ToList();
                            foreach (var encoderImgFile in encoderImgFiles)
                            {
                                EncoderImageArtifact encoderImg = new EncoderImageArtifact(encoderImgFile.FullName);
                                encoderImageArtifacts.Add(encoderImg);
                            }
                        }
                    }
                }

                return encoderImageArtifacts;
            });
        }

        /// <summary>
        /// Each slot is awaited before the next folder is read, so at most one ForFlowCell task for
        /// this run is running at a time.
        /// </summary>
        public async Task<Dictionary<int, List<EncoderImageArtifact>>> GetEncoderImageArtifactsForRun(string runSpatialProfilingRoot)
        {
            Dictionary<int, List<EncoderImageArtifact>> outDict = new Dictionary<int, List<EncoderImageArtifact>>();
            DirectoryInfo spatialProfilingRootDir = new DirectoryInfo(runSpatialProfilingRoot);

            if (spatialProfilingRootDir.Exists)
            {
                var flowCellFolders = spatialProfilingRootDir.EnumerateDirectories().ToList();
                foreach (var fcRootPath in flowCellFolders)
                {
                    if (TryParseSlotIndex(fcRootPath.Name, out int slot))
                    {
                        var artifacts = await GetEncoderImageArtifactsForFlowCell(fcRootPath.FullName);
                        outDict.Add(slot, artifacts);
                    }
                }
            }
            return outDict;
        }

        /// <summary>
        /// Uses the same FOV folders as GetEncoderImageArtifactsForFlowCell but takes only the
        /// files directly inside each FOV folder. Files in EncoderImageFolderName or any other
        /// subfolder are not included, and every top-level file becomes an artifact, whatever its
        /// name or extension.
        /// </summary>
        public Task<List<EncoderMaskArtifact>> GetEncoderMaskArtifactsForFlowCell(string flowCellSpatialProfilingRoot)
        {
            return Task.Run(() =>
            {

                ReportInfo("Collecting EncoderMask artifacts for path: " + flowCellSpatialProfilingRoot);

                List<EncoderMaskArtifact> encoderMaskArtifacts = new List<EncoderMaskArtifact>();

                DirectoryInfo proteinDataDir = new DirectoryInfo(Path.Combine(flowCellSpatialProfilingRoot, Settings.ProteinDataFolderName));
                if (proteinDataDir.Exists)
                {
                    var fovFolders = proteinDataDir.GetDirectories("FOV*", SearchOption.TopDirectoryOnly).ToList();
                    foreach (var fovFolder in fovFolders)
                    {
                        var sfilePaths = fovFolder.GetFiles("*", SearchOption.TopDirectoryOnly).ToList();

                        foreach (var processedMaskSegFile in sfilePaths)
                        {
                            EncoderMaskArtifact encoderMaskArtifact = new EncoderMaskArtifact(processedMaskSegFile.FullName);
                            encoderMaskArtifacts.Add(encoderMaskArtifact);
                        }
                    }
                }

                return encoderMaskArtifacts;
            });
        }

        /// <summary>
        /// A missing runSpatialProfilingRoot gives an empty dictionary rather than an error, and
        /// slot folders whose FOV folders hold no files map to empty lists.
        /// </summary>
        public async Task<Dictionary<int, List<EncoderMaskArtifact>>> GetEncoderMaskArtifactsForRun(string runSpatialProfilingRoot)
        {
            Dictionary<int, List<EncoderMaskArtifact>> outDict = new Dictionary<int, List<EncoderMaskArtifact>>();
            DirectoryInfo spatialProfilingRootDir = new DirectoryInfo(runSpatialProfilingRoot);

            if (spatialProfilingRootDir.Exists)
            {
                var flowCellFolders = spatialProfilingRootDir.EnumerateDirectories().ToList();
                foreach (var fcRootPath in flowCellFolders)
                {
                    if (TryParseSlotIndex(fcRootPath.Name, out int slot))
                    {
                        var artifacts = await GetEncoderMaskArtifactsForFlowCell(fcRootPath.FullName);
                        outDict.Add(slot, artifacts);
                    }
                }
            }
            return outDict;
        }
    }
}
