using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Collections.Concurrent;
using UnityEngine;

// The second player of a two-client match: tests/MatchClient as its own process, logged in to the server stand-in and
// matching on the first table. Ask runs this process's frames while it waits for the answer.
public class MatchClientProcess : IDisposable
{
	readonly Process process;
	readonly BlockingCollection<string> answers = new BlockingCollection<string>();
	readonly string dir = Path.Combine(Path.GetTempPath(), "match-client-" + Guid.NewGuid().ToString("N"));

	public MatchClientProcess(string httpUri)
	{
		DirectoryInfo tfm = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
		string root = tfm.Parent.Parent.Parent.Parent.Parent.FullName;
		string dll = Path.Combine(root, "tests", "MatchClient", "bin", tfm.Parent.Name, tfm.Name, "MatchClient.dll");
		ProcessStartInfo start = new ProcessStartInfo("dotnet");
		foreach (string arg in new[] { "exec", dll, httpUri, dir })
			start.ArgumentList.Add(arg);
		start.RedirectStandardInput = true;
		start.RedirectStandardOutput = true;
		start.UseShellExecute = false;
		process = Process.Start(start);
		new Thread(() =>
		{
			string l;
			while ((l = process.StandardOutput.ReadLine()) != null)
				if (l.StartsWith("= ")) answers.Add(l.Substring(2));
		}) { IsBackground = true }.Start();
	}

	// The next answer (the first is "requested", once matching has begun).
	public string Next(float seconds)
	{
		string answer = null;
		EngineLoop.RunUntil(() => answers.TryTake(out answer), seconds);
		return answer;
	}

	public string Ask(string command)
	{
		process.StandardInput.WriteLine(command);
		process.StandardInput.Flush();
		return Next(60f);
	}

	public void Dispose()
	{
		process.Kill();
		process.WaitForExit();
		if (Directory.Exists(dir)) Directory.Delete(dir, true);
	}
}
