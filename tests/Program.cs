/*
 * Tests Common's updater against a local HTTP server that returns one zip for every request: four
 * JSON entries replace Common.updateData, UpdateFile runs on each in order, and the failure count
 * becomes the exit code.
 */
using System.IO.Compression;
using System.Net;
using System.Security.Cryptography;
using WdUpdate;

int failed = 0, passed = 0;
void Check(string name, bool ok)
{
    Console.WriteLine((ok ? "ok " : "FAILED ") + name);
    if (ok) passed++; else failed++;
}

var zip = new MemoryStream();
using (var archive = new ZipArchive(zip, ZipArchiveMode.Create))
{
    archive.CreateEntry("sub/c.txt");
}
var data = zip.ToArray();
var url = "http://127.0.0.1:18321/";
var listener = new HttpListener();
listener.Prefixes.Add(url);
listener.Start();
// Every request gets the same zip, so all entries download identical bytes.
_ = Task.Run(async () =>
{
    while (true)
    {
        (await listener.GetContextAsync()).Response.Close(data, false);
    }
});

// Relative paths such as out/a.txt in the checks resolve against the test's base directory.
Directory.SetCurrentDirectory(AppContext.BaseDirectory);
var md5 = Convert.ToHexString(MD5.HashData(data)).ToLower();
Common.updateData = $$"""
[{"WenJianMin":"a.txt","Lujing":"out","url":"{{url}}","md5":"{{md5}}"},
{"WenJianMin":"b.zip","Lujing":"out","url":"{{url}}","md5":"{{md5}}"},
{"WenJianMin":"d.txt","Lujing":"out","url":"{{url}}","md5":"00"},
{"WenJianMin":"a.txt","Lujing":"out","isDelete":true}]
""";
var items = Common.GetUpdataJson();
await Common.UpdateFile(items[0]);
await Common.UpdateFile(items[1]);
Check("copy and extract into Lujing", File.Exists("out/a.txt") && File.Exists("out/sub/c.txt"));
// ContinueWith turns a faulted task into its first inner exception, or null when the update
// succeeds.
var error = await Common.UpdateFile(items[2]).ContinueWith(t => t.Exception?.InnerException);
Check("wrong md5 throws, installs nothing", error?.Message.Contains("d.txt") == true && !File.Exists("out/d.txt"));
await Common.UpdateFile(items[3]);
Check("isDelete removes the file", !File.Exists("out/a.txt"));
Console.WriteLine($"{passed} passed, {failed} failed");
return failed;
