/*
 * What a platform is made of: a solid one bounces the sheep at its normal force, a bouncing one
 * (REBONDISSANT) higher at each bounce in a row.
 */
public enum PlatformMaterials
{
	SOLID,
	REBONDISSANT
}
