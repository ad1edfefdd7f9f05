// Stand-in for SevenZipSharp: hands on to SharpCompress.
using SharpCompress.Archives;
using SharpCompress.Common;

namespace SevenZip
{
    public class SevenZipExtractor
    {
        private readonly string archivePath;

        public SevenZipExtractor(string archivePath)
        {
            this.archivePath = archivePath;
        }

        /// <summary>
        /// Empty here; SevenZipSharp uses it to locate the 7-Zip library.
        /// </summary>
        public static void SetLibraryPath(string libraryPath)
        {
        }

        public void ExtractArchive(string directory)
        {
            ArchiveFactory.WriteToDirectory(archivePath, directory, new ExtractionOptions { ExtractFullPath = true, Overwrite = true });
        }
    }
}
