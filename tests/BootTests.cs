/*
 * Boots a fresh save and steps through the permission scene and its account popup with simulated
 * clicks, then runs game time to see splash, intro and main follow, with one scene left loaded at
 * the end.
 */
using UnityEngine.Headless;
using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void ACleanSaveReachesTheMainMenuThroughThePermissionPopupSplashAndIntro()
	{
		Boot();
		Host.Run(1f);
		Assert.Equal("Scene_Permission", Scene);
		Do("Scene_Permission.onClickPermission Btn_Permission");
		Assert.Single(Host.ActiveComponents(typeof(Popup_AccountCheck)));
		Do("Popup_AccountCheck.onClickPermission Btn_Permission");
		Assert.Equal("Scene_Splash", Scene);
		Host.Run(6f);
		Assert.Equal("Scene_Intro", Scene);
		Host.Run(8f);
		Assert.Equal("Scene_Main", Scene);
		Assert.Equal(1, BCSceneManager.Instance.SceneCount());

		// 권한을 준 뒤의 다음 실행은 바로 스플래시로 간다
		Host.Reset(SaveFolder);
		Boot();
		Host.Run(1f);
		Assert.Equal("Scene_Splash", Scene);
	}
}
