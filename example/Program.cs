// Plays the engine's part: builds what the editor would (the prefabs and the GameManager's
// inspector values), sends the engine's messages by name and runs frames at 60 a second.
// Usage: dotnet run --project example -- [frames, default 600] [level, default 0]
using System;
using System.Reflection;
using UnityEngine;

int frames = args.Length > 0 ? int.Parse(args[0]) : 600;

GameObject playerPrefab = new GameObject();
playerPrefab.AddComponent<SpriteRenderer>();
GameManager manager = new GameObject().AddComponent<GameManager>();
manager.playerPrefab = playerPrefab;
manager.bulletPrefab = new GameObject();
manager.level = args.Length > 1 ? int.Parse(args[1]) : 0;

Send("Awake");
Send("Start");
for (int frame = 1; frame <= frames; ++frame)
{
	Time.deltaTime = 1f / 60;
	Send("Update");
	if (frame % 60 == 0)
	{
		Console.WriteLine("second " + frame / 60);
		foreach (Player player in manager.allPlayers)
		{
			Console.WriteLine("  player {0}: position ({1:F1}, {2:F1}) heading {3:F0} life {4:F1} target {5} shooting {6}",
				player.OwnerID, player.Position.x, player.Position.y, player.ForwardAngle, player.myStats.life,
				player.target == null ? "-" : player.target.OwnerID.ToString(), player.IsShooting);
		}
	}
}

void Send(string message)
{
	typeof(GameManager).GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(manager, null);
}
