// Part of the UI animation library stand-in: its arithmetic.
namespace SakashoUISystem
{
    public static class Mathematics
    {
        public static float LerpFloat(float from, float to, float t)
        {
            return from + (to - from) * t;
        }
    }
}
