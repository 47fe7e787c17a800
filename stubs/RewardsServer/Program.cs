// The start of the rewards server stand-in: listens on SUDOKU_REWARDS_URL (a free port of 127.0.0.1 when unset)
// and queues the rewards given as arguments, three a reward: DEVICEID REWARDID QUANTITY ...
using System;
using System.Threading;

public static class Program
{
	public static void Main(string[] args)
	{
		Console.WriteLine("listening on " + RewardsServer.Start());
		for (int i = 0; i + 2 < args.Length; i += 3)
			RewardsServer.Queue(args[i], args[i + 1], int.Parse(args[i + 2]));
		Thread.Sleep(Timeout.Infinite);
	}
}
