/*
 * The SDK's login is checked against a loopback listener that accepts the connection but never
 * replies, and then against the same port once nothing listens there. The constructor initializes
 * PVPGlobal and subscribes loginResponse, which copies each reported error code into code; Dispose
 * unsubscribes it so later tests cannot write into this instance.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using PVPSdk;
using PVPSdk.PVP;
using UnityEngine;
using Xunit;

// The SDK's client-side error codes, which the game's handlers read (LoginService: 90000, 90001).
public class SdkTests : IDisposable
{
	readonly string dir = Path.Combine(Path.GetTempPath(), "sdk-tests-" + Guid.NewGuid().ToString("N"));
	/// <summary>
	/// -1 means no login reply has arrived yet.
	/// </summary>
	int code = -1;

	public SdkTests()
	{
		EngineLoop.Reset();
		Application.persistentDataPath = dir;
		PVPGlobal.Init("test");
		PVPGlobal.handlerRegister.loginOrRegisterResponseHandler += loginResponse;
	}

	public void Dispose()
	{
		PVPGlobal.handlerRegister.loginOrRegisterResponseHandler -= loginResponse;
		EngineLoop.Reset();
		if (Directory.Exists(dir))
			Directory.Delete(dir, true);
	}

	void loginResponse(int errorCode)
	{
		code = errorCode;
	}

	[Fact]
	public void LoginWithoutAReplyInTimeGetsTimeoutAndWithoutAServerGetsNetworkError()
	{
		// A server that takes the connection and never answers.
		TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
		silent.Start();
		try
		{
			Config.HttpUri = "http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/";
			Player.OpLoginOrRegister(LoginType.Guest, "", "", "", 0, 1);
			EngineLoop.Frame();
			// One frame is too early for any reply.
			Assert.Equal(-1, code);
			Assert.True(EngineLoop.RunUntil(() => code != -1, 30f));
			Assert.Equal(90000, code);
			// A login that timed out leaves no player.
			Assert.Null(PVPGlobal.player);
		}
		finally
		{
			silent.Stop();
		}

		// Nothing listens there any more.
		code = -1;
		Player.OpLoginOrRegister(LoginType.Guest, "", "", "", 0, 5);
		Assert.True(EngineLoop.RunUntil(() => code != -1, 30f));
		// The connection is now refused, which is reported as the network error.
		Assert.Equal(90001, code);
	}
}
