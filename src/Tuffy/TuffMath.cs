/*
 * Static float helpers for clamping, angle conversion and wrapping, vector slopes and angles, the
 * circle through three points, orientation tests, min and max, and step-limited movement toward a
 * target. The angle helpers mix radians and degrees, so the unit each one returns matters to
 * callers.
 */
using System;
using Sce.PlayStation.Core;

namespace Tuffy
{
    public static class TuffMath
    {

        public const float Pi = (float)Math.PI;

        public static float Clamp(float number, float min, float max)
        {
            if (number < min)
                return min;
            if (number > max)
                return max;
            return number;
        }
        public static float Rad2Deg(float rad)
        {
            // Pi radians gives 180 degrees.
            return 180f / Pi * rad;
        }
        public static float Deg2Rad(float deg)
        {
            return Pi / 180f * deg;
        }

        /// <summary>
        /// Steps by 360, so the result keeps the direction within -180 to 180: 270 becomes -90.
        /// </summary>
        public static float WrapDegree180(float deg)
        {
            while (deg > 180)
            {
                deg -= 360f;
            }
            while (deg < -180)
            {
                deg += 360f;
            }
            return deg;
        }

        /// <summary>
        /// Returns X over Y, run over rise, and NaN when Y is zero.
        /// </summary>
        public static float VectorSlope(Vector2 vector)
        {
            if (vector.Y != 0)
            {
                return vector.X / vector.Y;
            }
            return float.NaN;
        }


        /// <summary>
        /// Radians between the vector and the vertical axis, from 0 to Pi/2: (1, 1) gives Pi/4, (0,
        /// 5) gives 0, and a zero Y gives NaN.
        /// </summary>
        public static float VectorDegree(Vector2 vector)
        {
            return (float)Math.Atan(Abs(VectorSlope(vector)));
        }

        /// <summary>
        /// Degrees of the direction from one to two, counterclockwise from the positive X axis,
        /// from -180 to 180: (0, 0) to (0, 1) gives 90.
        /// </summary>
        public static float AngleThing(Vector2 one, Vector2 two)
        {
            Vector2 diff = two - one; 
            return Rad2Deg((float)Math.Atan2(
                diff.Y,
                diff.X
                ));
        }


        /// <summary>
        /// Finds where the perpendicular bisectors of p1-p2 and p2-p3 cross. Repeated points, three
        /// points on one vertical or horizontal line, or equal segment slopes give a zero-radius
        /// circle at the midpoint of p1 and p3. Example: (0, 0), (1, 1), (2, 0) gives a = -1, b =
        /// 1, c = 1, d = -1, so the centre is (1, 0) and the radius is 1.
        /// </summary>
        public static TuffCircle CircleFromThreePoints(Vector2 p1, Vector2 p2, Vector2 p3)
        {
            if (((p1.X == p2.X) && (p1.Y == p2.Y)) || ((p1.X == p3.X) && (p1.Y == p3.Y)) || ((p2.X == p3.X) && (p2.Y == p3.Y)))
            {
                return new TuffCircle(MidPoint(p1, p3), 0);
            }
            if ((p1.X == p2.X && p1.X == p3.X) || (p1.Y == p2.Y && p2.Y == p3.Y))
            {
                return new TuffCircle(MidPoint(p1, p3), 0);
            }
            if ((p2.Y - p1.Y) / (p2.X - p1.X) == (p3.Y - p2.Y) / (p3.X - p2.X))
            {
                return new TuffCircle(MidPoint(p1, p3), 0);
            }
            // a and c are the bisector slopes, the negative reciprocals of each segment's slope; b
            // and d are their Y intercepts, found through each segment's midpoint.
            float a = (p1.X - p2.X) / (p2.Y - p1.Y);
            float b = (p1.Y + p2.Y) / 2 - (a * (p1.X + p2.X) / 2);
            float c = (p2.X - p3.X) / (p3.Y - p2.Y);
            float d = (p2.Y + p3.Y) / 2 - (c * (p2.X + p3.X) / 2);
            float centerX = (d - b) / (a - c);
            // A horizontal segment has an upright bisector through its midpoint, so its slope is
            // not used.
            if (p1.Y == p2.Y)
                centerX = (p1.X + p2.X) / 2;
            if (p2.Y == p3.Y)
                centerX = (p2.X + p3.X) / 2;
            // When p1-p2 is horizontal its bisector is upright and has no usable slope, so Y comes
            // from the other bisector.
            float centerY = (p1.Y == p2.Y) ? c * centerX + d : a * centerX + b;
            Vector2 center = new Vector2(centerX, centerY);
            float centerRadius = center.Distance(p1);
            return new TuffCircle(center, centerRadius);
        }

        public static Vector2 MidPoint(Vector2 p1, Vector2 p2)
        {
            return (p2 - p1) / 2 + p1;
        }

        public static bool RayGoesClockwiseAroundPoint(Vector2 centerPoint, Vector2 p1, Vector2 p2)
        {
            return Clockwiseness(centerPoint, p1, p2) > 0;
        }
        /// <summary>
        /// Cross product of (p2 - centre) and (p1 - centre); it is positive when turning from p1 to
        /// p2 is clockwise: centre (0, 0), p1 (0, 1), p2 (1, 0) gives 1.
        /// </summary>
        public static float Clockwiseness(Vector2 centerPoint, Vector2 p1, Vector2 p2)
        {
            return ((p2.X - centerPoint.X) * (p1.Y - centerPoint.Y)) - ((p2.Y - centerPoint.Y) * (p1.X - centerPoint.X));
        }
        /// <summary>
        /// With no arguments, Min returns positive infinity and Max negative infinity.
        /// </summary>
        public static float Min(params float[] nums)
        {
            float min = float.PositiveInfinity;

            for (int i = 0; i < nums.Length; i++)
            {
                min = Math.Min(min, nums[i]);
            }
            return min;
        }
        public static float Max(params float[] nums)
        {
            float max = float.NegativeInfinity;

            for (int i = 0; i < nums.Length; i++)
            {
                max = Math.Max(max, nums[i]);
            }
            return max;
        }

        public static float Abs(float num)
        {
            return Math.Abs(num);
        }

        /// <summary>
        /// Always stops at the destination rather than stepping past it.
        /// </summary>
        public static Vector2 MoveTowards(Vector2 start, Vector2 destination, float speed)
        {
            Vector2 retVal;
            MoveTowards(start, destination, speed, true, out retVal);
            return retVal;
        }
        /// <summary>
        /// Steps speed units toward the destination. If dontGoPast is set and the distance is less
        /// than speed, it lands on the destination and returns true; otherwise it takes a full step
        /// and returns false. From (0, 0) toward (3, 4), speed 2 gives (1.2, 1.6) and false, while
        /// speed 6 gives (3, 4) and true; a distance exactly equal to speed returns false.
        /// </summary>
        public static bool MoveTowards(Vector2 start, Vector2 destination, float speed, bool dontGoPast, out Vector2 outVector)
        {
            Vector2 diff = destination - start;
            float distSquared = diff.LengthSquared();

            if (distSquared < speed * speed && dontGoPast)
            {
                outVector = destination;
                return true;
            }
            else
            {
                outVector = start + diff.Normalize() * speed;
                return false;
            }
        }

        public static float Sign(float number)
        {
            if (number > 0)
                return 1;
            if (number < 0)
                return -1;
            return 0;
        }

        /// <summary>
        /// Zero has neither sign, so SameSign(0, 0) is false and DifferentSign(0, 0) is true.
        /// </summary>
        public static bool SameSign(float one, float two)
        {
            return (one < 0 && two < 0) || (one > 0 && two > 0);
        }
        public static bool DifferentSign(float one, float two)
        {
            return !SameSign(one, two);
        }

        /// <summary>
        /// The sign argument multiplies the magnitude: SetSign(-1, 5) and SetSign(-1, -5) both give
        /// -5, and a value other than 1 or -1 also scales the result.
        /// </summary>
        public static float SetSign(float sign, float number)
        {
            return sign * TuffMath.Abs(number);
        }


    }
}
