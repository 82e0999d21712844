using UnityEngine;

public class AppStateMenu : State<ApplicationManager>
{
	public override void OnEnter() {
		//タイトルメニューを開く
		App.UI.Menu.Open();
	}

	public override void OnExit() {
		App.UI.Menu.Close();
	}
}
