// What every test shares: the engine stand-in is one static world, so the tests run one at a time, each from the
// example's "menu" with no saved progress.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play {
	protected readonly List<string> log = new List<string>();

	protected Play() {
		menu.pag = 0;
		log.AddRange(Commands.Begin());
	}

	// Runs typed commands as the example does and keeps what they logged.
	protected void Do(params string[] commands) {
		foreach (var c in commands) log.AddRange(Commands.Run(c));
	}

	protected static GameObject Find(string name) => GameObject.Find(name);

	protected bool Logged(string text) => log.Any(l => l.Contains(text));
}
