/*
 * Each test builds a temporary file feed with a.txt and docs/b.txt, points MUTARE_FEED at it and
 * installs into its installed subfolder.
 */
using System; using System.IO; using System.Threading; using Xunit;
public class InstallTests {
 const string Alpha="8ed3f6ad685b959ead7022518e1af76cd816f8e8ec7ccdda1ed4018e8f2223f8",Beta="f44e64e75f3948e9f73f8dfa94721c4ce8cbb4f265c4790c702b2d41cfbf2753";
 /// <summary>
 /// Creating docs first makes its parent the unique feed root, and the trailing slash lets listed
 /// names resolve under it.
 /// </summary>
 static string Feed(string list){var feed=Directory.CreateDirectory(Path.Combine(Path.GetTempPath(),Guid.NewGuid().ToString(),"docs")).Parent.FullName;File.WriteAllText(Path.Combine(feed,"a.txt"),"alpha");File.WriteAllText(Path.Combine(feed,"docs","b.txt"),"beta");File.WriteAllText(Path.Combine(feed,"app.sha256"),list);Environment.SetEnvironmentVariable("MUTARE_FEED","file://"+feed+"/");return Path.Combine(feed,"installed");}
 /// <summary>
 /// The stale a.txt fails its check and must be replaced, and the asterisk marker is accepted for
 /// b.txt.
 /// </summary>
 [Fact] public void InstallsEveryListedFile(){var folder=Feed(Alpha+"  a.txt\n"+Beta+" *docs/b.txt\n");Directory.CreateDirectory(folder);File.WriteAllText(Path.Combine(folder,"a.txt"),"old");var last=0;Program.Install(folder,false,value=>last=value,CancellationToken.None);
  Assert.Equal("alpha",File.ReadAllText(Path.Combine(folder,"a.txt")));Assert.Equal("beta",File.ReadAllText(Path.Combine(folder,"docs","b.txt")));Assert.Equal(100,last);}
 /// <summary>
 /// Listing Beta against a.txt makes the downloaded copy fail the check, so the copy is deleted.
 /// </summary>
 [Fact] public void RejectsABrokenOrOutsideFile(){var folder=Feed(Beta+"  a.txt\n");Assert.Throws<InvalidDataException>(()=>Program.Install(folder,false,value=>{},CancellationToken.None));Assert.False(File.Exists(Path.Combine(folder,"a.txt")));
  // A name that climbs out with ../ is refused before any download.
  Assert.Throws<InvalidDataException>(()=>Program.Install(Feed(Alpha+"  ../a.txt\n"),false,value=>{},CancellationToken.None));}
 /// <summary>
 /// An already cancelled token throws before the first file, so the install folder is never
 /// created.
 /// </summary>
 [Fact] public void StopsWhenCancelled(){var folder=Feed(Alpha+"  a.txt\n");Assert.Throws<OperationCanceledException>(()=>Program.Install(folder,false,value=>{},new CancellationToken(true)));Assert.False(Directory.Exists(folder));}
}
