/*
 * Exception that HttpDownload throws when a file length or resume offset would not fit in an int.
 */
using System;

public class FileLagerThanINT32MaxValueException : Exception
{
	public FileLagerThanINT32MaxValueException()
	{
	}

	public FileLagerThanINT32MaxValueException(string message) : base(message)
	{
	}

	public FileLagerThanINT32MaxValueException(string message, Exception inner) : base(message, inner)
	{
	}
}
