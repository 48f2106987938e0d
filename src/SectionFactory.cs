using UnityEngine;

public class SectionFactory
{
	// Length of one standard road section along z.
	public static float NORMAL_SECTION_LENGTH = 20f;
}
