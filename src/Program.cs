/*
 * Installs files listed in a checksum feed taken from MUTARE_FEED or a localhost default, with an
 * engines list added when requested. A file is kept if its local SHA-256 already matches;
 * otherwise it is downloaded and checked again, and a bad copy is deleted before the method
 * throws.
 */
using System; using System.Diagnostics; using System.IO; using System.Net; using System.Security.Cryptography; using System.Text.RegularExpressions; using System.Threading; using System.Windows.Forms;
internal static class Program {
 [STAThread] static void Main(){Application.Run(new SetupWindow());}
 /// <summary>
 /// The trailing separator stops a sibling folder such as App2 from passing the StartsWith test for
 /// App.
 /// </summary>
 internal static void Install(string folder,bool engines,Action<int> report,CancellationToken token){var root=Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar)+Path.DirectorySeparatorChar;using(var client=new WebClient{BaseAddress=Environment.GetEnvironmentVariable("MUTARE_FEED")??"http://localhost:8765/"}){
  // Each entry is 64 lowercase hex digits, a space, a space or asterisk marker, then the name; \r?
  // accepts CRLF lists.
  var files=Regex.Matches(client.DownloadString("app.sha256")+"\n"+(engines?client.DownloadString("engines.sha256"):""),@"^([0-9a-f]{64}) [ *](.+?)\r?$",RegexOptions.Multiline);
  var done=0;foreach(Match file in files){token.ThrowIfCancellationRequested();var hash=file.Groups[1].Value;var name=file.Groups[2].Value;var path=Path.GetFullPath(Path.Combine(root,name));if(!path.StartsWith(root,StringComparison.Ordinal))throw new InvalidDataException("Berkas "+name+" di luar folder pemasangan.");
   // Integer percent: with two files, the first reports 50 and the second 100.
   if(!File.Exists(path)||Sha256(path)!=hash){Directory.CreateDirectory(Path.GetDirectoryName(path));client.DownloadFile(name,path);if(Sha256(path)!=hash){File.Delete(path);throw new InvalidDataException("Berkas "+name+" rusak saat diunduh. Jalankan kembali untuk mengulang.");}}report(++done*100/files.Count);}}}
 static string Sha256(string path){using(var sha=SHA256.Create())using(var stream=File.OpenRead(path))return BitConverter.ToString(sha.ComputeHash(stream)).Replace("-","").ToLowerInvariant();}
 internal static void Launch(string folder){Process.Start(Path.Combine(folder,"Mutare.exe"));}
}
