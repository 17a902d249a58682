/*
 * Runs the console entry point on the sample board, feeding typed click, move and submit commands
 * through standard input, and checks that the last status line reports a win. Output is captured,
 * and the finally block puts the console writer back even if Main throws.
 */
using System;
using System.IO;
using Xunit;

public class StartTests {
	[Fact]
	public void TheStartPlaysTheSampleBoardFromTypedCommandsToAWin () {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter ();
		Console.SetIn (new StringReader ("click tile_tomato1\nclick tile_horse\nclick tile_dog\nclick tile_dog#2\nclick tile_horse\nclick tile_horse#3\nclick tile_pig\nclick tile_pig#2\n"
			+ "click tile_horse\nclick tile_horse#2\nclick tile_tomato1\nclick tile_tomato1#2\nmove 0 -3\nsubmit\nmove 1 0\nsubmit\n"));
		Console.SetOut (output);
		try {
			Program.Main (new[] { Path.Combine (AppContext.BaseDirectory, "board.txt") });
		} finally {
			Console.SetOut (console);
		}
		// TrimEnd drops the closing newline, so the split yields exactly 18 lines and the last one
		// is the status after the final submit.
		string[] lines = output.ToString ().TrimEnd ().Split ('\n');
		Assert.Equal (18, lines.Length);
		Assert.Equal ("tiles 0 | selected none | score 6 | clip othermatch playing | effects circleEffect(Clone) x2 | sleeping 1 | won", lines[17]);
	}
}
