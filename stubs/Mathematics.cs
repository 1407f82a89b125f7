// A replacement of Unity.Mathematics: the one function that the scripts call.
namespace Unity.Mathematics
{
    public static class math
    {
        public static float abs(float x) => System.Math.Abs(x);
    }
}
