/*
 * Blocking HTTP downloader that saves a URL to a file, either in one request or in consecutive
 * byte-range requests that append to whatever part of the file already exists. Both methods set
 * state to DOWNLOADING and then to FINISHED or FAILED. Any exception is logged and turned into
 * FAILED instead of being thrown, so callers read finished and isError afterwards. Streams and
 * responses are closed in finally blocks on every path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using UnityEngine;

public class HttpDownload
{
	private enum State
	{
		READY,
		DOWNLOADING,
		FINISHED,
		FAILED
	}

    public int ResumeDownloadStepSize
    {
        get
        {
            return _resumeDownloadStepSize;
        }
        set
        {
            _resumeDownloadStepSize = value;
        }
    }

    /// <summary>
    /// True once the download has ended either way; isError tells success from failure.
    /// </summary>
    public bool finished
	{
		get
		{
			if (state != State.FINISHED)
			{
				return state == State.FAILED;
			}
			return true;
		}
	}

    public bool isError
	{
		get
		{
			return state == State.FAILED;
		}
	}

    private string URL;
	private string savingPath;
	private readonly int COPY_BUFFER_SIZE = 4096;
	private State state;
	/// <summary>
	/// Bytes asked for per range request; this value also decides when the resume loop stops.
	/// </summary>
	private int _resumeDownloadStepSize = 50000;

	public HttpDownload(string URL, string savingPath)
	{
		this.URL = URL;
		this.savingPath = savingPath;
		state = State.READY;
	}

	public void DirectDownload()
	{
		state = State.DOWNLOADING;
		WebResponse webResponse = null;
		FileStream source = null;
		try
		{
			WebRequest webRequest = WebRequest.Create(URL);
			webResponse = webRequest.GetResponse();
			// FileMode.Create truncates any earlier file, so this path always starts from byte
			// zero.
			source = new FileStream(savingPath, FileMode.Create);
			readBinaryContent(webResponse.GetResponseStream(), source);
			state = State.FINISHED;
		}
		catch (Exception ex)
		{
			Debug.Log(ex.Message);
			state = State.FAILED;
		}
		finally
		{
			if (webResponse != null)
			{
				webResponse.Close();
			}
			if (source != null)
			{
				source.Close();
			}
		}
	}

	public void ResumeSupportDownload()
	{
		state = State.DOWNLOADING;
		FileStream fileStream = null;
		HttpWebResponse httpWebResponse = null;
		try
		{
			Uri requestUri = new Uri(URL);
			// The length of an existing file is taken as the number of bytes already fetched, and
			// new data is appended after it.
			int downloadedLength = 0;
			if (File.Exists(savingPath))
			{
				FileInfo fileInfo = new FileInfo(savingPath);
				if (fileInfo.Length >= int.MaxValue)
				{
					throw new FileLagerThanINT32MaxValueException("Exist file is too large to resume download. File: " + savingPath);
				}
				downloadedLength = (int)fileInfo.Length;
				fileStream = new FileStream(savingPath, FileMode.Append);
			}
			else
			{
				fileStream = new FileStream(savingPath, FileMode.Create);
			}
			int chunkLength = 0;
			do
			{
				// Keeps both the range end and the running int total below int.MaxValue.
				if (downloadedLength + ResumeDownloadStepSize >= int.MaxValue)
				{
					throw new FileLagerThanINT32MaxValueException("Downloading file is too large. downloading from " + URL);
				}
				HttpWebRequest rangeRequest = (HttpWebRequest)WebRequest.Create(requestUri);
				rangeRequest.AddRange(downloadedLength, downloadedLength + ResumeDownloadStepSize - 1);
				httpWebResponse = (HttpWebResponse)rangeRequest.GetResponse();
				chunkLength = (int)httpWebResponse.ContentLength;
				readBinaryContent(httpWebResponse.GetResponseStream(), fileStream);
				downloadedLength += chunkLength;
				httpWebResponse.Close();
				// Cleared so that the finally block does not close this response a second time.
				httpWebResponse = null;
			}
			while (chunkLength == ResumeDownloadStepSize);
			state = State.FINISHED;
		}
		catch (Exception ex)
		{
			Debug.Log(ex.Message);
			state = State.FAILED;
		}
		finally
		{
			if (fileStream != null)
			{
				fileStream.Close();
			}
			if (httpWebResponse != null)
			{
				httpWebResponse.Close();
			}
		}
	}

	private bool isResponseContentText(WebResponse response)
	{
		string contentType = response.Headers["Content-Type"].ToLower().Trim();
		return contentType.StartsWith("text");
	}

	private bool checkURLContentIsText(string URL)
	{
		WebResponse webResponse = null;
		try
		{
			HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(URL);
			httpWebRequest.AddRange(-50);
			webResponse = httpWebRequest.GetResponse();
			return isResponseContentText(webResponse);
		}
		finally
		{
			if (webResponse != null)
			{
				webResponse.Close();
			}
		}
	}

	/// <summary>
	/// Copies in 4096-byte blocks until Read returns zero; neither stream is closed here.
	/// </summary>
	private void readBinaryContent(Stream input, Stream output)
	{
		byte[] buffer = new byte[COPY_BUFFER_SIZE];
		while (true)
		{
			int readLength = input.Read(buffer, 0, COPY_BUFFER_SIZE);
			if (readLength <= 0)
			{
				break;
			}
			output.Write(buffer, 0, readLength);
		}
	}

	private void readTextContent(Stream input, Stream output)
	{
		StreamReader streamReader = null;
		StreamWriter streamWriter = null;
		try
		{
			streamReader = new StreamReader(input, Encoding.UTF8);
			streamWriter = new StreamWriter(output, Encoding.UTF8);
			string line;
			while ((line = streamReader.ReadLine()) != null)
			{
				streamWriter.WriteLine(line);
			}
		}
		finally
		{
			if (streamReader != null)
			{
				streamReader.Close();
			}
			if (streamWriter != null)
			{
				streamWriter.Close();
			}
		}
	}
}
