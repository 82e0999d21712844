using UnityEngine;

public class AppStateFortuneTelling : State<ApplicationManager>
{
}
