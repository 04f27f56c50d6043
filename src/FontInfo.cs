/*
 * Font, material and size group that the text scalers choose among.
 */
using System;
using UnityEngine;

[Serializable]
public class FontInfo
{
	public Font font;
	public Material material;
	public int size;
}
