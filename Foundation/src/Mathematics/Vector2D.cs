/*
 * Holds a 2D vector as x and y doubles, and caches its length and squared length until they are
 * next needed. Every write path (the constructors, the X and Y setters, the Point2D setter and
 * Rotate) ends in valueChanged, which marks both cached values stale. Length and Length2 recompute
 * only on the first read after a change. Code that changes x or y directly must also call
 * valueChanged, or stale lengths will be returned.
 */
using System;


namespace Foundation.Mathematics
    {
    public class Vector2D
        {
        public  Vector2D()
        : this(0.0, 0.0)
            {
            }

        public Vector2D(double x, double y)
            {
            this.x = x;
            this.y = y;
            valueChanged();
            }

        /// <summary>
        /// Builds the unit vector at the given angle in radians by rotating (1, 0), so an angle of
        /// 0 gives (1, 0) and π/2 gives about (0, 1).
        /// </summary>
        public Vector2D(double angle)
            {
            x = 1.0;
            y = 0.0;

            Rotate(angle);
            }

        public double X 
            {
            get { return x;  }
            set {   x = value;            
                    valueChanged();
                    }
            }

        public double Y
            {
            get { return y;  }
            set { y = value;            
                  valueChanged();
                }
            }


        public Point2D Point2D
            {
            get { return new Point2D( x, y ); }

            // A null point resets the vector to the origin instead of throwing.
            set { if (value != null)
                    {
                    X = value.X;
                    Y = value.Y;
                    }
                  else
                    {
                    X = 0.0;
                    Y = 0.0;
                    }
                    
                 }
            }

        public double Length
            {
            // For (3, 4) this computes 5 once and reuses it until the next change.
            get { if (lengthChanged)
                    {
                    // Recalculate length:
                    length = System.Math.Sqrt(x * x + y * y);

                    lengthChanged = false;
                    }

                    return length;
                }
            }

        public double Length2
            {
            get { if (length2Changed)
                    {
                    // Recalculate length:
                    length2 = x * x + y * y;

                    length2Changed = false;
                    }

                    return length2;
                }
            }

        public double Angle
            {
            // Math.Atan2 returns radians in the range -π to π, measured from the positive x axis.
            get { return System.Math.Atan2(y, x); }
            }

        public void Rotate(double angle)
            {
            double cos = System.Math.Cos(angle);
            double sin = System.Math.Sin(angle);

            // The new x goes into a temporary because the new y must still be computed from the
            // old x.
            double newx = x * cos - y * sin;
            this.y = x * sin + y * cos;
            this.x = newx;

            valueChanged();
            }

        public override string ToString()
            {
            return X + ", "
                 + Y + ", A: "
                 + Angle + ", L: "
                 + Length;
            }



        private double x;
        private double y;
        private double length;
        private double length2;

        private bool lengthChanged  = true;
        private bool length2Changed = true;

        private void valueChanged()
            {
            lengthChanged  = true;
            length2Changed = true;
            }
        }
    }
