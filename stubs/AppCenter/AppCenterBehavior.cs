// Stand-in for App Center's AppCenterBehavior: the scene component that starts App Center. There
// is no App Center here, so it only marks the object (AppCenterBehaviorAdvanced looks for it).
using UnityEngine;

public class AppCenterBehavior : MonoBehaviour
{
}
