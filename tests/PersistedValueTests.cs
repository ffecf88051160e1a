/*
 * Checks PersistedValue round trips: a value written under a key reads back, an unwritten key
 * gives its default, and getBool is true only after setBool(true), not for a plain 1.
 */
using Xunit;

public class PersistedValueTests : GameTest
{
	[Fact]
	public void savedValueIsReadBackAndAnUnsavedOneGivesItsDefault()
	{
		PersistedValue.getPersistedValue("coins", 5, true).setValue(120);
		Assert.Equal(120, PersistedValue.getPersistedValue("coins", 5, true).getValue());
		Assert.Equal(5, PersistedValue.getPersistedValue("other", 5, true).getValue());
	}

	[Fact]
	public void onlyTheSavedTrueValueReadsAsTrue()
	{
		PersistedValue flag = PersistedValue.getPersistedValue("flag", 0, true);
		flag.setBool(true);
		Assert.True(flag.getBool());
		flag.setValue(1);
		Assert.False(flag.getBool());
	}
}
