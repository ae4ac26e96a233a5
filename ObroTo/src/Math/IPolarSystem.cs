using System;

namespace ObroTo.Math
{
	/// <summary>
	/// Summary description for IPolarSystem.
	/// </summary>
	public interface IPolarSystem
	{
        /// <summary>
        /// Gets the origin X value.
        /// </summary>
		float OriginX{get;}

        /// <summary>
        /// Gets the origin Y value.
        /// </summary>
		float OriginY{get;}

        /// <summary>
        /// Gets the radius value.
        /// </summary>
		float Radius{get;}
	}
}
