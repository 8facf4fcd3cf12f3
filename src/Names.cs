/*
 * Input axis names kept as constants. Handbrake maps to the input axis named Jump.
 */
using UnityEngine;

public class Names
{
	//AxisNames
	public const string Horizontal                     				= "Horizontal";
	public const string Vertical                       				= "Vertical";
	public const string Handbrake                      				= "Jump";
}
