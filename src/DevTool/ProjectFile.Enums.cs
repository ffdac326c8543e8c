/*
 * Option indexes of the link and build-folder choice settings (ProjectFile.11.cs gives their option
 * lists), which ProjectTreeNode's enablers name, and the tree images a code file node can show.
 */
namespace DevTool
{
    internal partial class ProjectFile
    {
        /// <summary>
        /// Indexes into the project tree's image list, so each value equals the NodeImage of the
        /// same picture.
        /// </summary>
        public enum NodeOverrideImages
        {
            SmFile = NodeImage.SourceState,
            SrcCFile = NodeImage.SourceC,
            SrcAsmFile = NodeImage.SourceAsm,
            Unknown = NodeImage.FileText,
        }

        /// <summary>
        /// The write-file choices share _fileOptions: "Do not generate", "Use default file name",
        /// "Specify file name".
        /// </summary>
        public enum LinkDefinesFileChoice { DoNotGenerate, DefaultName, EnterName }
        public enum LinkStructFileChoice { DoNotGenerate, DefaultName, EnterName }
        public enum LinkIDataFileChoice { DoNotGenerate, DefaultName, EnterName }
        public enum LinkScmFileChoice { DoNotGenerate, DefaultName, EnterName }
        public enum LinkAnaFileChoice { DoNotGenerate, DefaultName, EnterName }
        public enum LinkMapFileChoice { DoNotGenerate, DefaultName, EnterName }
        public enum LinkCipherFileChoice { DoNotGenerate, DefaultName, EnterName }
        public enum LinkLegacyFileChoice { DoNotGenerate, DefaultName, EnterName }

        /// <summary>
        /// "Do not generate", "Put in source directory(s)", "Put in output directory", "Specify
        /// output directory"; only the last takes the listing directory name.
        /// </summary>
        public enum LinkListingFileChoice { DoNotGenerate, EntireFile, HalfWordListing, FullMemoryListing }

        /// <summary>
        /// The read-file choices share _rdFileOptions: "Do not use", "Specify file name".
        /// </summary>
        public enum LinkWclFileChoice { DoNotUse, WithName }
        public enum PeAndPostBatFileChoice { DoNotUse, LocalSetting }

        /// <summary>
        /// "Jump to ErrorLib", "Specify Fill Opcode Value".
        /// </summary>
        public enum LinkFillOpcode { JumpToErrorLib, WithConstants }
    }
}
