/*
 * Declares BottomBarHUD as a Singleton subclass with no members of its own.
 */
using System.Numerics;
using Holoville.HOTween;
using PygmyMonkey.CloudSave;
using Tacticsoft;
using UnityEngine;

public class BottomBarHUD : Singleton<BottomBarHUD> {
}
