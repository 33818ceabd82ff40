/*
 * A mutable 2D vector of doubles, built either from its two components or as end minus start of
 * two points. It offers length, in-place scaling and normalization, and a polar angle in [0, 2π).
 * The nil vector marks "no value" with NaN components.
 */
using System;
using System.Drawing;

namespace TallaRo.Data.Dialogs
{
    public struct Vector2D
    {
        public double X;
        public double Y;

        /// <summary>
        /// Both components are NaN, but IsNil tests only X, so any vector whose X is NaN counts as
        /// nil.
        /// </summary>
        public static Vector2D CreateNilVector()
        {
            return new Vector2D() { X = double.NaN, Y = double.NaN };
        }

        public Vector2D(double x, double y)
        {
            this.X = x;
            this.Y = y;
        }

        public Vector2D(PointF start, PointF end)
        {
            this.X = end.X - start.X;
            this.Y = end.Y - start.Y;
        }
        public Vector2D(Point start, Point end)
        {
            this.X = end.X - start.X;
            this.Y = end.Y - start.Y;
        }

        public double Length()
        {
            return Math.Sqrt(X * X + Y * Y);
        }

        /// <summary>
        /// Squared length, without the square root: (3,4) gives 25 here and 5 from Length.
        /// </summary>
        public double Length2()
        {
            return X * X + Y * Y;
        }

        public void Mul(double v)
        {
            X *= v;
            Y *= v;
        }

        public void Div(double v)
        {
            X /= v;
            Y /= v;
        }

        // Sprowadza wektor do wektora o diugoci jeden pozostawiajc kierunek
        public void Normalize()
        {
            // A zero vector divides 0 by 0 here, so both components become NaN and the result
            // reads as nil.
            double length = Length();
            Div(length);
        }

        // Konwertuje wektor (x, y) na ktm polarny (biorc oryginalny wektor jako kraw dugoci 1)
        public double Angle()
        {
            // The quadrant cases keep the result in [0, 2π). For example, (1,-1) takes the X>0,
            // Y<0 branch and gives 2π − atan(1) = 7π/4, while (0,0) returns 0.
            if (this.X == 0)
            {
                if (this.Y > 0)
                {
                    return Math.PI * 0.5;
                }
                else if (this.Y < 0)
                {
                    return Math.PI * 1.5;
                }
                else
                {
                    return 0;
                }
            }
            else if (this.X > 0)
            {
                if (this.Y < 0)
                {
                    return Math.PI * 2 - Math.Atan(-this.Y / this.X);
                }
                else
                {
                    return Math.Atan(this.Y / X);
                }
            }
            else // this.X < 0
            {
                if (this.Y > 0)
                {
                    return Math.PI * 0.5 + Math.Atan(-this.X / this.Y);
                }
                else // this.Y <= 0
                {
                    return Math.PI + Math.Atan(this.Y / this.X);
                }
            }
        }

        public bool IsNil
        {
            get { return double.IsNaN(X); }
        }
    }
}
