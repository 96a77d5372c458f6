using UnityEngine;

public class HttpDownloadTest : MonoBehaviour
{
	private void OnGUI()
	{
		int num2;
		int num = (num2 = 1);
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
		num = num2++;
		if (GUI.Button(new Rect(10f, 10 + 160 * num, 150f, 100f), "Direct download\nBig file"))
		{
			HttpDownload httpDownload2 = new HttpDownload("http://files.example/app/game.apk", Application.dataPath + "/Download-direct-big.apk");
			httpDownload2.DirectDownload();
			if (httpDownload2.isError)
			{
				Debug.Log("Fail");
			}
			else
			{
				Debug.Log("Success");
			}
		}
		num = num2++;
		if (GUI.Button(new Rect(10f, 10 + 160 * num, 150f, 100f), "Resume download\nSmall file"))
		{
			HttpDownload httpDownload3 = new HttpDownload("http://www.httprecipes.com", Application.dataPath + "/Download-resume-small.html");
			httpDownload3.ResumeDownloadStepSize = 500;
			httpDownload3.ResumeSupportDownload();
			if (httpDownload3.isError)
			{
				Debug.Log("Fail");
			}
			else
			{
				Debug.Log("Success");
			}
		}
		num = num2++;
		if (GUI.Button(new Rect(10f, 10 + 160 * num, 150f, 100f), "Direct download\nBig file"))
		{
			HttpDownload httpDownload4 = new HttpDownload("http://files.example/app/game.apk", Application.dataPath + "/Download-resume-big.apk");
			httpDownload4.ResumeDownloadStepSize = 50000;
			httpDownload4.ResumeSupportDownload();
			if (httpDownload4.isError)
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
