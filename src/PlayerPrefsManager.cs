/*
 * Memberless class; its shared instance comes from the inherited Instance property.
 */
using UnityEngine;

public class PlayerPrefsManager : ClassSingleton<PlayerPrefsManager>
{
}
