/*
 * Boots the default Play session and checks that the app starts in the MENU state with the menu
 * visible and four ApplicationManager state components on Common, and that the Facebook link
 * carries the game title and bundle identifier.
 */
using UnityEngine;
using Xunit;

public class TitleTests
{
	[Fact]
	public void TheApplicationBootsToTheTitle()
	{
		using (var play = new Play()) {
			var state = App.State;
			Assert.Equal(ApplicationManager.STATE.MENU, state.CurrentStateNo);
			Assert.Equal(4, play.Find("Common").GetComponents<State<ApplicationManager>>().Length);
			Assert.True(play.Find("UI Root (2D) Portrait/Menu").activeSelf);
			Assert.Equal(Message.Get(Message.Game_msg.GAME_TITLE), App.GameControl.Facebook.LinkName);
			Assert.Contains(Property.BundleIdentifier, App.GameControl.Facebook.LinkURL);
		}
	}
}
