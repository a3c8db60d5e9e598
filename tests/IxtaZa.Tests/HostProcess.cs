using System;
using System.Diagnostics;
using System.IO;

namespace IxtaZa.Tests
{
    /// <summary>Runs build/acad.exe under Mono in a plug-in folder of the test's own, as a user runs it.</summary>
    public sealed class HostProcess : IDisposable
    {
        public static readonly string BuildDir = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "build"));
        public string Folder { get; } = Path.Combine(Path.GetTempPath(), "ixtaza-" + Guid.NewGuid().ToString("N"));
        public string Home { get; }

        public HostProcess(params string[] pluginFiles)
        {
            Directory.CreateDirectory(Folder);
            Home = Path.Combine(Folder, "home");
            Directory.CreateDirectory(Home);
            foreach (string f in pluginFiles) File.Copy(Path.Combine(BuildDir, f), Path.Combine(Folder, f));
        }

        public string Path_(string name) => Path.Combine(Folder, name);

        Process process;
        readonly System.Text.StringBuilder printed = new System.Text.StringBuilder();

        /// <summary>Starts the host with these arguments in the plug-in folder, with a HOME and registry of its own.</summary>
        public void Start(string args)
        {
            var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(BuildDir, "acad.exe") + "\" " + args)
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
                WorkingDirectory = Folder,
            };
            psi.EnvironmentVariables["HOME"] = Home;
            psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(Home, "registry");
            process = Process.Start(psi);
            process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (printed) printed.AppendLine(e.Data); };
            process.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (printed) printed.AppendLine(e.Data); };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
        }

        public string Printed { get { lock (printed) return printed.ToString(); } }

        /// <summary>Types a line on the host's input and waits until the host has printed <paramref name="until"/>.</summary>
        public string Send(string line, string until = null)
        {
            process.StandardInput.WriteLine(line);
            process.StandardInput.Flush();
            var deadline = DateTime.Now.AddSeconds(60);
            while (until != null && !Printed.Contains(until))
            {
                if (DateTime.Now > deadline) throw new TimeoutException(Printed);
                System.Threading.Thread.Sleep(50);
            }
            return Printed;
        }

        /// <summary>Ends the host's input and returns all it printed.</summary>
        public string Finish()
        {
            process.StandardInput.Close();
            if (!process.WaitForExit(120000)) { process.Kill(); throw new TimeoutException(Printed); }
            process.WaitForExit();
            return Printed;
        }

        /// <summary>Starts the host, types the lines, and returns all it printed.</summary>
        public string Run(string args, params string[] lines)
        {
            Start(args);
            foreach (string l in lines) Send(l);
            return Finish();
        }

        public void Dispose()
        {
            if (process != null && !process.HasExited) process.Kill();
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
