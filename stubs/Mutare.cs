// Stand-in for the installed Mutare app: when started it writes a file named "started" beside itself and ends.
using System; using System.IO;
static class Mutare { static void Main(){File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,"started"),"");} }
