/*
 * Handles the update run: at startup, the first command-line argument is decoded from Base64 as
 * UTF-8, or kept as is, and stored in Common.updateData. GetUpdataJson turns that text into a list
 * of UpdateItem. If no argument was given, it reads the JSON file at the configured path instead.
 * UpdateFile then handles one item: it either deletes the target file, or downloads the item,
 * checks its MD5, stages it in the temp directory, and then extracts it or copies it into place.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows;
using Newtonsoft.Json;
using SevenZip;
using System.Security.Cryptography;
using System.Text;

namespace WdUpdate
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // With no argument or a blank one, updateData stays empty, so GetUpdataJson reads the
            // JSON file instead.
            if (e.Args.Length > 0 && !string.IsNullOrWhiteSpace(e.Args[0]))
            {
                Common.updateData = DecodeUpdateData(e.Args[0]);
            }
        }

        private static string DecodeUpdateData(string value)
        {
            try
            {
                return Encoding.UTF8.GetString(Convert.FromBase64String(value));
            }
            catch
            {
                // Any decode failure falls back to the raw argument, so unencoded JSON text also
                // works.
                return value;
            }
        }
    }
    public class UpdateItem
    {
        public string WenJianMin { get; set; }
        public string md5 { get; set; }
        public string Lujing { get; set; }
        public string size { get; set; }
        public string url { get; set; }
        public string YunXing { get; set; }
        public bool isDelete { get; set; }
    }
    public static class Common
    {
        public static string updateData = "";
        public static UpdaterConfig config = UpdaterConfig.Load();

        public static List<UpdateItem> GetUpdataJson()
        {
            return JsonConvert.DeserializeObject<List<UpdateItem>>(updateData == "" ? File.ReadAllText(config.UpdateJsonPath) : updateData);
        }

        public static async Task UpdateFile(UpdateItem item)
        {
            // Lujing is taken relative to the application base directory.
            var dir = Path.Combine(AppContext.BaseDirectory, item.Lujing);
            var target = Path.Combine(dir, item.WenJianMin);
            if (item.isDelete)
            {
                File.Delete(target);
                return;
            }
            var data = await new HttpClient().GetByteArrayAsync(item.url);
            // BitConverter gives upper-case hex with dashes, so "0A-1B" becomes "0A1B" and is
            // compared with the upper-cased md5; on a mismatch nothing has been written yet.
            if (BitConverter.ToString(MD5.Create().ComputeHash(data)).Replace("-", "") != item.md5.ToUpper())
            {
                throw new Exception("文件校验失败：" + item.WenJianMin);
            }
            Directory.CreateDirectory(config.UpdateTempDir);
            var temp = Path.Combine(config.UpdateTempDir, item.WenJianMin);
            File.WriteAllBytes(temp, data);
            Directory.CreateDirectory(dir);
            // The extension check is case-sensitive. Archives are unpacked into dir rather than
            // copied to target.
            if (temp.EndsWith(".7z") || temp.EndsWith(".zip"))
            {
                // The library path is set before the extractor is created.
                SevenZipExtractor.SetLibraryPath(config.SevenZipLibraryPath);
                new SevenZipExtractor(temp).ExtractArchive(dir);
            }
            else
            {
                // Overwrites any existing file at the target.
                File.Copy(temp, target, true);
            }
        }
    }
}
