/*
 * Builds the updater settings from fixed defaults. Each path is turned into an absolute one under
 * the application base directory, so it doesn't depend on the working directory. Common.config
 * holds the single instance created by Load.
 */
using System;
using System.IO;

namespace WdUpdate
{
    public class UpdaterConfig
    {
        private const string DefaultUpdateJsonPath = @"updateTemp\update.json";
        private const string DefaultUpdateTempDir = "updateTemp";
        private const string DefaultSevenZipLibraryPath = @"Libs\7z32.dll";
        private const bool DefaultPromptRunAfterUpdate = true;

        public string UpdateJsonPath { get; private set; }
        public string UpdateTempDir { get; private set; }
        public string SevenZipLibraryPath { get; private set; }
        public bool PromptRunAfterUpdate { get; private set; }

        public static UpdaterConfig Load()
        {
            return new UpdaterConfig
            {
                UpdateJsonPath = ResolvePath(DefaultUpdateJsonPath),
                UpdateTempDir = ResolvePath(DefaultUpdateTempDir),
                SevenZipLibraryPath = ResolvePath(DefaultSevenZipLibraryPath),
                PromptRunAfterUpdate = DefaultPromptRunAfterUpdate
            };
        }

        private static string ResolvePath(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                return path;
            }

            path = Environment.ExpandEnvironmentVariables(path.Trim());
            return Path.IsPathRooted(path) ? path : Path.Combine(AppContext.BaseDirectory, path);
        }
    }
}
