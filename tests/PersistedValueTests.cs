using UnityEngine;
using Xunit;

public class PersistedValueTests : GameTest
{
	[Fact]
	public void savedValueIsReadBackAndTamperedValueReadsZero()
	{
		PersistedValue.getPersistedValue("coins", 5, true).setValue(120);
		Assert.Equal(120, PersistedValue.getPersistedValue("coins", 5, true).getValue());
		Assert.Equal(5, PersistedValue.getPersistedValue("other", 5, true).getValue());

		PlayerPrefs.SetInt(PersistedProInt.SAVE_PREFIX + "coins", 999999);
		Assert.Equal(0, PersistedProInt.getPersistedInt("coins", 5).getValue());
		Assert.Equal(0, PlayerPrefs.GetInt(PersistedProInt.SAVE_PREFIX + "coins"));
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
