/*
 * Fills an achievement card's child objects from an AchievementInfo. Awake maps child names to
 * handler delegates, and Start walks the direct children and runs the handler whose key equals
 * each child's name; other children are skipped. Text children get the title, the score or a
 * description split across two lines at a space, and the Icon child gets a material chosen by
 * opened state and score.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class AchievementPresentation : MonoBehaviour
{
	private delegate void ChildAction(Transform child);

	public AchievementInfo achievement;
	public Material closedIcon;
	public Material silverIcon;
	public Material bronzeIcon;
	public Material goldenIcon;
	private static string SCORE_PREFIX = string.Empty;
	private static int MAX_DESCRIPTION_LEN = 31;
	private static string STRING_DELIM = " ";
	/// <summary>
	/// Keyed by child name; Awake fills it before Start reads it.
	/// </summary>
	private Hashtable actions = new Hashtable();

	public virtual void Awake()
	{
		actions["Description"] = new ChildAction(this.addDescription);
		actions["DescriptionSecond"] = new ChildAction(this.addDescriptionSecond);
		actions["Score"] = new ChildAction(this.addScore);
		actions["Title"] = new ChildAction(this.addTitle);
		actions["Icon"] = new ChildAction(this.addIcon);
	}

	public virtual void Start()
	{
		foreach (Transform child in transform)
		{
			if (actions.Contains(child.name))
			{
				ChildAction performer = (ChildAction)actions[child.name];
				performer(child);
			}
		}
	}

	private void addDescription(Transform child)
	{
		var txtMesh = (TextMesh)child.GetComponent(typeof(TextMesh));
		if (txtMesh) txtMesh.text = (string)divideDescription(MAX_DESCRIPTION_LEN, achievement.description).getFirst();
	}

	private void addDescriptionSecond(Transform child)
	{
		var txtMesh = (TextMesh)child.GetComponent(typeof(TextMesh));
		if (txtMesh) txtMesh.text = (string)divideDescription(MAX_DESCRIPTION_LEN, achievement.description).getSecond();
	}

	/// <summary>
	/// Splits at the last space at or before index descLen. Example: with descLen 31 and a
	/// 40-character text whose last space in range is at 25, the parts are characters 0–24 and
	/// 26–39. Text of 31 characters or fewer stays whole with an empty second part, and with no
	/// space in range both parts are ERR.
	/// </summary>
	private Pair divideDescription(int descLen, string desc)
	{
		Pair pair;

		if (desc.Length <= descLen) pair = new Pair(desc, string.Empty);
		else
		{
			for (int i = descLen; i >= 0; i --)
				if (STRING_DELIM[0] == desc[i])
					return new Pair(desc.Substring(0, i), desc.Substring(i + 1, desc.Length - i - 1));
			pair = new Pair("ERR", "ERR");
		}

		return pair;
	}

	private void addScore(Transform child)
	{
		var txtMesh = (TextMesh)child.GetComponent(typeof(TextMesh));
		if (txtMesh) txtMesh.text = SCORE_PREFIX + achievement.score;
	}

	private void addTitle(Transform child)
	{
		var txtMesh = (TextMesh)child.GetComponent(typeof(TextMesh));
		if (txtMesh) txtMesh.text = achievement.title;
	}

	private void addIcon(Transform child)
	{
		var meshR = (MeshRenderer)child.GetComponent(typeof(MeshRenderer));
		if (achievement.isOpened())
		{
			// Opened icons by score: below 20 is silver, 20 to 29 is bronze, and 30 or more is
			// golden.
			if (achievement.score < 20)
			{
				meshR.material = silverIcon;
			}
			else if (achievement.score < 30)
			{
				meshR.material = bronzeIcon;
			}
			else
			{
				meshR.material = goldenIcon;
			}
		}
		else
		{
			meshR.material = closedIcon;
		}
	}

	public virtual void Main()
	{
	}
} //class AchievementPresentation
