/*
 * Unit categories, from physical quantities to plain string, integer and float values.
 */
using System;

namespace ObroTo.Units
{
	public enum UnitsTypes {Unknown, Ratio, Tension, Power, Current, Frequency, Time, Percentage, Angle, Temperature, String, Integer, Float};
}
