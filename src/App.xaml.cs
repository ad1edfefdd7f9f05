using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Windows;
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
                return value;
            }
        }

        void GetUpdataJson()
        {
            var lists = new List<UpdateItem>();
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
    }
}
