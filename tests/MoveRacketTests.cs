using UnityEngine;
using Xunit;

// The engine stand-in's state is static: tests run one at a time, each from an empty scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MoveRacketTests {

	[Fact]
	public void UpAndDownMoveTheObject075AlongYPerStep() {
		MoveRacket racket = null;
		Application.Boot(("Court", () => {
			racket = new GameObject("Racket").AddComponent<MoveRacket>();
			racket.up = KeyCode.UpArrow;
			racket.down = KeyCode.DownArrow;
		}));
		Input.held.Add(KeyCode.UpArrow);
		Application.Frame();
		Application.Frame();
		Assert.Equal(1.5f, racket.transform.position.y);
		Input.held.Clear();
		Input.held.Add(KeyCode.DownArrow);
		Application.Frame();
		Assert.Equal(0.75f, racket.transform.position.y);
	}
}
