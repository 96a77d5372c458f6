using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using PVPSdk;
using PVPSdk.PVP;
using UnityEngine;

// Logs in to the server stand-in (args: HTTP address, data folder), asks for a match on the first table as a
// table's card does, then runs frames and answers (lines starting "= "): "state" (game started, whose turn, round), "balls" (each ball's
// table position, or "in"), "quit".
static class Program
{
	static void Main(string[] args)
	{
		MatchScene.Build(args[1]);
		PVPGlobal.Init("client");
		Config.HttpUri = args[0];
		Player.OpLoginOrRegister(LoginType.Guest, "", "", "", 0, 5);
		EngineLoop.RunUntil(() => PVPGlobal.player != null, 60f);
		PVPGlobal.player.OpConnectGameServer();
		EngineLoop.RunUntil(() => PVPGlobal.connectedToGameServer, 60f);
		// The entry fee, as a card checks before it asks for a match.
		GameCurrency.GetInstance().AddCurrency(new GameMoney(1000));
		SingleClass<FightMgr>.GetInstance().ballLogic.RequestMatch(RuntimeGameConfigs.instance.battleValue.GetFirstBattleValue(), 10);
		Console.WriteLine("= requested");

		var input = new ConcurrentQueue<string>();
		new Thread(() => { string l; while ((l = Console.ReadLine()) != null) input.Enqueue(l); }) { IsBackground = true }.Start();
		BallOneMatch match = SingleClass<BallOneMatch>.GetInstance();
		while (true)
		{
			EngineLoop.Frame();
			Thread.Sleep(5);
			string line;
			if (!input.TryDequeue(out line)) continue;
			if (line == "quit") break;
			if (line == "state") Console.WriteLine("= " + match.gameStart + " " + match.isLocalPlayerTurn + " " + match.round);
			if (line == "balls")
			{
				MoveBall[] balls = SingleClass<FightMgr>.GetInstance().ballLogic.matchResource.moveBallList;
				Console.WriteLine("= " + string.Join(" ", balls.Select(b => b.isOnTable ? b.ballPlanePosition.x.ToString("R") + "," + b.ballPlanePosition.y.ToString("R") : "in")));
			}
		}
	}
}
