/*
 * Text types; none is zero, the default, and combine is one.
 */
using UnityEngine;

public enum TextType
{
	none,
	combine,
}
