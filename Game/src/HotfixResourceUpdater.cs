/*
 * Runs as a coroutine that asks the hotfix server for the latest version and, if it differs from
 * the local one, fetches a package URL, downloads the package on a worker thread, records it and
 * clears the download folder. Each network step retries every second until it succeeds, so the
 * coroutine never ends while the server stays unreachable. Done returns true only after the
 * version check finds nothing to do or after the package has been recorded.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Net;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;

/// <summary>
/// Launch task that downloads and applies the latest hotfix resource package.
/// </summary>
public class HotfixResourceUpdater : MonoBehaviour, ILaunchTask
{
    private bool done;
    public bool Done()
    {
        return done;
    }

    void Awake()
    {
        done = false;
    }
    
    void Start()
    {
		StartCoroutine(hotfixUpdate());
    }

	IEnumerator hotfixUpdate()
	{
		HotfixUpdateResource res = new HotfixUpdateResource();
		// The hotfix server's address, e.g. "http://127.0.0.1:8080/", from the setting HOTFIX_URI.
		string hotfixURI = System.Environment.GetEnvironmentVariable("HOTFIX_URI");
		string versionURL = hotfixURI + "asset/version";
		// The query carries the local version held by HotfixUpdateResource.
		string getDownloadURL = string.Format(hotfixURI + "asset/newurl?v={0}",res.version);

		// Fetch the latest version number.
		WebRequest request;
		WebResponse response;
		int latestVersion;
		while (true)
		{
			try
			{
                request = WebRequest.Create(versionURL);
                response = request.GetResponse();
                using (var sr = new StreamReader(response.GetResponseStream(), System.Text.Encoding.UTF8))
                {
                    // Only the first line is read; an empty or non-numeric reply throws and falls
                    // into the one-second retry.
                    latestVersion = int.Parse(sr.ReadLine());
                }
				response.Close();
				break;
			}
			catch(System.Exception e)
			{
				Debug.Log("Fetch version number failed, retry.");
			}
			yield return new WaitForSeconds(1);
		}

		// Any difference, including a local version above the server's, leads on to a download.
		if(res.version == latestVersion)
		{
			Debug.Log("Already at latest version, no need to update.");
			done = true;
			yield break;
		}
		
		string downloadURL;
		while (true)
		{
			try
            {
                request = WebRequest.Create(getDownloadURL
);
                response = request.GetResponse();
                using (var sr = new StreamReader(response.GetResponseStream(), System.Text.Encoding.UTF8))
                {
                    downloadURL = sr.ReadLine();
                }
				response.Close();
				break;
			}
			catch(System.Exception e)
			{
				Debug.Log("Fetch version number failed, retry.");
			}
			yield return new WaitForSeconds(1);
		}
		
		// Create directory.
		string downloadDirectoryPath = Path.Combine(Application.persistentDataPath, "Download/hotfix");
		if (!Directory.Exists(downloadDirectoryPath))
		{
			Directory.CreateDirectory(downloadDirectoryPath);
		}
		
        // The name has no extension; for example, version 7 gives Download/hotfix/Update7.
        string zipFilePath = Path.Combine(downloadDirectoryPath, string.Format("Update{0}", latestVersion));
        HttpDownload downloader = new HttpDownload(downloadURL, zipFilePath);

        while (true)
        {
            Thread downloadThread = new Thread(downloader.ResumeSupportDownload);
            downloadThread.Start();
            WaitForSeconds wait = new WaitForSeconds(1f);
            // Yielding once a second keeps the main thread running while the worker thread
            // downloads.
            while (!downloader.finished)
            {
                yield return wait;
            }
            if (!downloader.isError) break;

            Debug.Log("Update package download failed. Retry.");
            // A new downloader resumes the file; the failed one would read as finished at once.
            downloader = new HttpDownload(downloadURL, zipFilePath);
        }

        res.PushNewVersion(latestVersion, zipFilePath);

        Debug.Log("Hotfix update successfully ended, latest version is " + latestVersion);

        // Every file left in the download folder is removed once the update is recorded.
        string[] files = Directory.GetFiles(Path.Combine(Application.persistentDataPath, "Download/hotfix"));
        foreach(var file in files)
        {
            File.Delete(file);
        }
        done = true;
    }
}
