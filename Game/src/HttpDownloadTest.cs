/*
 * Debug screen with four buttons that each run HttpDownload synchronously inside OnGUI and log
 * Success or Fail from isError. The frame blocks until each download ends. Files are written under
 * Application.dataPath.
 */
using UnityEngine;

public class HttpDownloadTest : MonoBehaviour
{
	private void OnGUI()
	{
		int nextRow;
		int row = (nextRow = 1);
		if (GUI.Button(new Rect(10f, 10f, 150f, 100f), "Direct download\nSmall file"))
		{
			HttpDownload httpDownload = new HttpDownload("http://www.httprecipes.com", Application.dataPath + "/Download-direct-small.html");
			httpDownload.DirectDownload();
			if (httpDownload.isError)
			{
				Debug.Log("Fail");
			}
			else
			{
				Debug.Log("Success");
			}
		}
		// row = nextRow++ gives rows 1, 2 and 3 to the later buttons, placing them at y 170, 330
		// and 490 below the first button at y 10.
		row = nextRow++;
		if (GUI.Button(new Rect(10f, 10 + 160 * row, 150f, 100f), "Direct download\nBig file"))
		{
			HttpDownload httpDownload = new HttpDownload("http://files.example/app/game.apk", Application.dataPath + "/Download-direct-big.apk");
			httpDownload.DirectDownload();
			if (httpDownload.isError)
			{
				Debug.Log("Fail");
			}
			else
			{
				Debug.Log("Success");
			}
		}
		row = nextRow++;
		if (GUI.Button(new Rect(10f, 10 + 160 * row, 150f, 100f), "Resume download\nSmall file"))
		{
			HttpDownload httpDownload = new HttpDownload("http://www.httprecipes.com", Application.dataPath + "/Download-resume-small.html");
			// A 500-byte step forces many range requests even for a small page, which exercises
			// the resume loop.
			httpDownload.ResumeDownloadStepSize = 500;
			httpDownload.ResumeSupportDownload();
			if (httpDownload.isError)
			{
				Debug.Log("Fail");
			}
			else
			{
				Debug.Log("Success");
			}
		}
		row = nextRow++;
		if (GUI.Button(new Rect(10f, 10 + 160 * row, 150f, 100f), "Direct download\nBig file"))
		{
			HttpDownload httpDownload = new HttpDownload("http://files.example/app/game.apk", Application.dataPath + "/Download-resume-big.apk");
			httpDownload.ResumeDownloadStepSize = 50000;
			httpDownload.ResumeSupportDownload();
			if (httpDownload.isError)
			{
				Debug.Log("Fail");
			}
			else
			{
				Debug.Log("Success");
			}
		}
	}
}
