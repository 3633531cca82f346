/*
 * Plain serializable record of one string and two flags.
 */
using UnityEngine;
using System;

[Serializable]
public class SaveData{
	public string save_buttonState;
	public bool save_clicked;
	public bool save_skinOwned;
}
