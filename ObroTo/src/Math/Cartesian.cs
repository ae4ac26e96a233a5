using System;
using System.Drawing;

namespace ObroTo.Math
{
	/// <summary>
	/// Summary description for Cartesian.
	/// </summary>
	public class Cartesian
	{
		public Cartesian()
		{ }
        
        #region Offset methods
        /// <summary>
        /// Retourne la nouvelle position en ajoutant l'offset à la position d'origine
        /// </summary>
        /// <param name="source">La position d'origine</param>
        /// <param name="offset">La valeur de l'offset</param>
        /// <returns>Une copie offsetée de source</returns>
        public static PointF GetOffsetedPosition(PointF source, PointF offset)
        {
            return GetOffsetedPosition(source, offset.X, offset.Y);
        }

        /// <summary>
        /// Retourne la nouvelle position en ajoutant l'offset à la position d'origine
        /// </summary>
        /// <param name="source">La position d'origine</param>
        /// <param name="xOffset">La valeur de l'offset sur l'axe des X</param>
        /// <param name="yOffset">La valeur de l'offset sur l'axe des Y</param>
        /// <returns>Une copie offsetée de source</returns>
        public static PointF GetOffsetedPosition(PointF source, float xOffset, float yOffset)
        {
            // A positive yOffset lowers Y: (10,20) with offset (5,5) gives (15,15).
            return new PointF(source.X+xOffset, source.Y-yOffset);
        }

        /// <summary>
        /// Retourne la nouvelle position ABSOLUE de l'élément en ajoutant l'offset à la position d'origine
        /// </summary>
        /// <param name="source">La position d'origine</param>
        /// <param name="offset">La valeur de l'offset</param>
        /// <returns>Une copie offsetée de source</returns>
        public static PointF GetOffsetedGraphicalPosition(PointF source, PointF offset)
        {
            return GetOffsetedGraphicalPosition(source, offset.X, offset.Y);
        }

        /// <summary>
        /// Retourne la nouvelle position ABSOLUE de l'élément en ajoutant l'offset à la position d'origine
        /// </summary>
        /// <param name="source">La position d'origine</param>
        /// <param name="xOffset">La valeur de l'offset sur l'axe des X</param>
        /// <param name="yOffset">La valeur de l'offset sur l'axe des Y</param>
        /// <returns>Une copie offsetée de source</returns>
        public static PointF GetOffsetedGraphicalPosition(PointF source, float xOffset, float yOffset)
        {
            // Y is mirrored around yOffset, not added: (10,20) with offset (5,100) gives (15,80).
            return new PointF(source.X + xOffset, yOffset - source.Y);
        }
        #endregion Offset methods


        #region GetCadran
        public static int GetCadran(Point pt)
        {
            return GetCadran(new PointF(pt.X, pt.Y));
        }

        public static int GetCadran(PointF pt)
        {
            return GetCadran(pt.X, pt.Y);
        }

        public static int GetCadran(int X, int Y)
        {
            // Y is cast to float so the call binds to the float overload instead of recursing into
            // this one.
            return GetCadran(X, (float)Y);
        }

        /// <summary>
        /// Returns 0 to 3 counterclockwise, starting at X&gt;0,Y&gt;0. Points on X=0 count as left
        /// and points on Y=0 as lower: (0,0) is 2, (5,0) is 3.
        /// </summary>
        public static int GetCadran(float X, float Y)
        {
            int m_iCadran = 0;

            if ( ( X > 0 ) && ( Y > 0  ) ) //First cadran
            {
                m_iCadran = 0;
            }
            else if ( ( X <= 0 ) && ( Y > 0  ) ) //Second cadran
            {
                m_iCadran = 1;
            }
            else if ( ( X <= 0 ) && ( Y <= 0  ) ) //Third cadran
            {
                m_iCadran = 2;
            }
            else
            {
                m_iCadran = 3;
            }
            return m_iCadran;
        }
        #endregion

	}
}
