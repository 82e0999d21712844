using UnityEngine;

public class AppStateRanking : State<ApplicationManager>
{
}
