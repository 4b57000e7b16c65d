using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class HintTests
{
	[Fact]
	public void TempterHintsComeFromTheChapterTable()
	{
		Host.Reset(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-tests"));
		HintTextinQuesList hints = new GameObject("StoryMgr").AddComponent<HintTextinQuesList>();
		Assert.Equal("救えば、お前のような被害者が次々生まれるかも知れない", hints.getHintText(11, 0, 1));
		Assert.Equal("no string", hints.getHintText(99, 0, 1));
	}
}
