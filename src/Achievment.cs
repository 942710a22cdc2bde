/*
 * An achievement kept as unlocked under its title in ObscuredPrefs. It can be earned only once,
 * and only after every achievement added as a dependency is unlocked. Earning it passes its Child
 * name, if set, on to Achievement_manager.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class Achievment
{
	private string title;
	public string Description;
	public int Cash;
	public GameObject AchievmentRef;
	public bool ProgressBar;
	public bool Button1;
	public string Child;
	private List<Achievment> dependencies = new List<Achievment>();

	public Achievment(string title, string description, int cash, GameObject achievmentRef, bool progressBar)
	{
		this.title = title;
		Description = description;
		Cash = cash;
		AchievmentRef = achievmentRef;
		ProgressBar = progressBar;
	}

	public bool Unlocked
	{
		get
		{
			// A title never stored reads as 0, so achievements start locked. The setter saves at
			// once.
			return ObscuredPrefs.GetInt(title) == 1;
		}
		set
		{
			ObscuredPrefs.SetInt(title, value ? 1 : 0);
			ObscuredPrefs.Save();
		}
	}

	public void AddDependencies(Achievment parent)
	{
		dependencies.Add(parent);
	}

	public bool EarnedAchievment()
	{
		if (Unlocked)
		{
			return false;
		}
		foreach (Achievment dependency in dependencies)
		{
			if (dependency != this && !dependency.Unlocked)
			{
				return false;
			}
		}
		Unlocked = true;
		if (Child != null)
		{
			Achievement_manager.Instance.EarnedAcheivments(Child);
		}
		return true;
	}
}
