using UnityEngine;

public class AppStateGame : State<ApplicationManager>
{
}
