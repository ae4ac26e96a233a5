/*
 * Memberless marker that UserControlDesigner looks for on properties exposing designable child
 * controls.
 */
using System;

namespace SystemEditor.Controls
{
	public class DesignableAttribute : Attribute
	{
	}
}
