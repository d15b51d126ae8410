// Stand-in for Unity's engine: only the members that JsonPrinter and its host call.
namespace UnityEngine
{
    public class MonoBehaviour
    {
    }

    public class WaitForSeconds
    {
        /// <summary>
        /// Kept so that the host stepping the coroutine can wait them out.
        /// </summary>
        public readonly float m_Seconds;

        public WaitForSeconds(float fSeconds)
        {
            m_Seconds = fSeconds;
        }
    }

    public static class Random
    {
        static readonly System.Random m_Random = new System.Random();

        /// <summary>
        /// A random int from nMin up to but excluding nMax, as Unity's int overload.
        /// </summary>
        public static int Range(int nMin, int nMax)
        {
            return m_Random.Next(nMin, nMax);
        }
    }
}
