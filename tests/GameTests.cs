using UnityEngine;
using Xunit;

// The engine's state is static: these run one at a time, in one class.
public class GameTests
{
	[Fact]
	public void IntroGoesFullScreenFadesInAndOutAndLoadsMain (){
		Program.Start("intro");
		Program.Line("");
		Assert.Equal("resolution 1920x1080 full screen", Application.log[1]);
		Assert.Equal(1, GUI.color.a);
		Program.Line("2");
		Assert.Equal(0, GUI.color.a, 3);
		Program.Line("1.1");
		Assert.Equal(1, GUI.color.a, 3);
		Assert.Contains("load main", Application.log);
	}
}
