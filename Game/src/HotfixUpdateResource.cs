/*
 * Tracks the installed hotfix version in version.dat under persistentDataPath/hotfix and installs
 * update archives into that folder. The constructor reads the file's first line as an int, and
 * uses 1 when the file is absent. PushNewVersion checks every archive entry path, extracts the
 * archive and only then overwrites version.dat, so a rejected or failing archive leaves the
 * recorded version unchanged.
 */
using System;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;

public class HotfixUpdateResource
{
	private string versionFilePath;

    public int version
	{
		get;
		private set;
	}

	public HotfixUpdateResource()
	{
		string path = Path.Combine(Application.persistentDataPath, "hotfix/version.dat");
		versionFilePath = path;
		if (File.Exists(path))
		{
			using (StreamReader streamReader = new StreamReader(File.Open(path, FileMode.Open), Encoding.UTF8))
			{
				// int.Parse throws on an empty or non-numeric first line, and nothing here catches
				// it.
				version = int.Parse(streamReader.ReadLine());
			}
		}
		else
		{
			version = 1;
		}
	}

    public void PushNewVersion(int version, string zipFilePath)
	{
		unzipUpdateFile(zipFilePath);
		using (StreamWriter streamWriter = new StreamWriter(File.Open(versionFilePath, FileMode.Create), Encoding.UTF8))
		{
			// The version property of this instance keeps its value; a newly constructed instance
			// reads the written number.
			streamWriter.WriteLine(version);
		}
	}

	private void unzipUpdateFile(string path)
	{
		string targetDirectory = Path.Combine(Application.persistentDataPath, "hotfix/");
		ensureEntriesInsideDirectory(path, targetDirectory);
		FastZip fastZip = new FastZip();
		fastZip.ExtractZip(path, targetDirectory, null);
	}

	private static void ensureEntriesInsideDirectory(string zipFilePath, string targetDirectory)
	{
		string basePath = Path.GetFullPath(targetDirectory);
		if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) && !basePath.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
		{
			basePath += Path.DirectorySeparatorChar;
		}
		using (ZipFile zipFile = new ZipFile(zipFilePath))
		{
			foreach (ZipEntry entry in zipFile)
			{
				string entryPath = Path.GetFullPath(Path.Combine(basePath, entry.Name));
				// Entries are compared ordinally against the base path with its trailing
				// separator. An entry such as "../x", or one in a sibling folder like
				// "hotfixOther/", throws before anything is extracted. The second test admits an
				// entry that resolves to the directory itself.
				if (!entryPath.StartsWith(basePath, StringComparison.Ordinal) && !(entryPath + Path.DirectorySeparatorChar).Equals(basePath, StringComparison.Ordinal))
				{
					throw new ZipException("Zip entry is outside of the target directory: " + entry.Name);
				}
			}
		}
	}
}
