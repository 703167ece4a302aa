/*
 * Tests for UserInfoManager's saved values cover gem arithmetic clamped at zero, per-index love
 * point caps from Integers tables, the defaults of a fresh save, and keeping the time event key
 * apart from the PlayerPrefs entry "BecomeUserID".
 */
using UnityEngine;
using Xunit;

public class UserInfoManagerTests : GameTest
{
	UserInfoManager User { get { return UserInfoManager.instance(); } }

	[Fact]
	public void GemsAreAddedTakenClampedAtZeroAndReadBack()
	{
		Assert.Equal(0, User.getGem());
		User.setAddGem(150);
		User.setMinusGem(120);
		// 150 − 120 leaves 30; taking 50 more clamps to 0 rather than going negative.
		Assert.Equal(30, User.getGem());
		User.setMinusGem(50);
		Assert.Equal(0, User.getGem());
	}

	[Fact]
	public void LovePointsAreCappedPerBoy()
	{
		// Large values read back as the Integers cap for that index, while 10 for index 2 reads
		// back unchanged.
		User.setSaveLovePoint_Choice(1, 500);
		User.setSaveLovePoint_Sum(3, 500);
		User.setSaveLovePoint_Choice(2, 10);
		Assert.Equal(Integers.LOVE_MAX_POINT[1], User.getSaveLovePoint_Choice(1));
		Assert.Equal(Integers.LOVE_MAX_SUM[3], User.getSaveLovePoint_Sum(3));
		Assert.Equal(10, User.getSaveLovePoint_Choice(2));
	}

	[Fact]
	public void DefaultsOfAFreshSave()
	{
		Assert.Equal(-1, User.getSaveStoryIndex());
		Assert.Equal(1, User.getSaveAssetbundleVersion());
		Assert.Equal(1f, User.getSaveValueBGM());
	}

	[Fact]
	public void TimeEventUserKeyDoesNotOverwriteCouponUserId()
	{
		PlayerPrefs.SetString("BecomeUserID", "coupon-user");
		User.setSaveTimeEvent("event-user");
		Assert.Equal("coupon-user", PlayerPrefs.GetString("BecomeUserID"));
		Assert.Equal("event-user", User.getSaveTimeEvent());
	}
}
