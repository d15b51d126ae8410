/*
 * Unity component that fills JsonConsole with test entries when it starts. Start runs as a
 * coroutine: each of m_LogAmount steps picks a random body size and tag, logs one to three
 * entries, then waits m_Wait seconds. Because the JsonConsole.Log calls exist only in UNITY_EDITOR
 * builds, elsewhere the loop just waits.
 */
using UnityEngine;
using FenleVik.JsonConsole;
using Random = UnityEngine.Random;

public class JsonPrinter : MonoBehaviour
{
    public float m_Wait = 0.1f;

    public int m_LogAmount = 100;

    /// <summary>
    /// The null element selects an Assert entry instead of a request-style one, so about one step
    /// in five logs an assert.
    /// </summary>
    string[] LogTags = new[]
    {
        "Request", "RequestError", "Response", "ResponseError", null
    };
    System.Collections.IEnumerator Start()
    {
        // Created once and reused for every step. Since it is built from m_Wait at start, later
        // changes to m_Wait do not affect a running loop.
        var pWait = new WaitForSeconds(m_Wait);
        for (int i = 0; i < m_LogAmount; i++)
        {
            // Integer Random.Range excludes its upper bound, so nDataSize is 1, 2 or 3, and
            // nTagIdx reaches every index of LogTags, including the null one.
            int nDataSize = Random.Range(1, 4);
            int nTagIdx = Random.Range(0, LogTags.Length);

            if (LogTags[nTagIdx] == null)
            {
                // The number in the title ranges from 0 to 99, so titles can repeat across steps.
                int nAssertId = Random.Range(0, 100);
                // The body is two repeated sentences, plus one more for size 2 and two more for
                // size 3, so its length grows with nDataSize.
                JsonConsole.Log("Assert", 
                    "Some Test Assert Failed #" + nAssertId, "Bracket very long test content Bracket very long test content Bracket very long test content Bracket very long test content !"
                    + "Bracket very long test content Bracket very long test content Bracket very long test content Bracket very long test content !"
                    + (nDataSize > 1 ? "Bracket very long test content Bracket very long test content Bracket very long test content Bracket very long test content !" : "")
                    + (nDataSize > 2 ? "Bracket very long test content Bracket very long test content Bracket very long test content Bracket very long test content !" : ""));
            }
            else
            {
                // Size 3 logs the large body first and then falls through to the medium and short
                // entries, giving three entries titled api/i; size 1 logs only the short one.
                if (nDataSize > 2)
                {
                    JsonConsole.Log(
                        LogTags[nTagIdx],
                        $"api/{i}",
                        "{\"content\":{\"area\":\"ro__fufeng\",\"fuFengPercent\":0.01,\"hunDunPercent\":0.01,\"woShouPercent\":0.01,\"shiHeShanPercent\":0.01,\"sheJiPercent\":0.02,\"langChaoPercent\":0.02,\"heiAnPercent\":0.06,\"tianRongPercent\":0.07,\"chouXuePercent\":0.08,\"baiXuePercent\":0.18,\"apocalypsePercent\":0.32,\"hellPercent\":0.2,\"xieEPercent\":0.02,\"heiAn\":-19179830870,\"jiYuan\":84835646832,\"wiseMan\":5268751388128,\"jiuZhen\":-17147369902,\"langChao\":202033518380,\"wuDang\":35582157613,\"shenMo\":3649332158203,\"baiXue\":556335914450527,\"shenXian\":75049068579223,\"guTan\":-19925168819,\"chouXue\":6411568131196,\"tianRong\":29226725501937,\"yuTang\":103309337484746,\"xingXiu\":36359640329226,\"huanBei\":54506592329280,\"zuiMeng\":10589943895387,\"apocalypse\":76616779493653,\"langXianYu\":535313941421246,\"xueFeng\":1566587899325178,\"yingXiong\":2247640139542821,\"heiChi\":5912509516070711,\"hell\":44342524781631808,\"heiAnPercent\":0.06,\"tianRongPercent\":0.07,\"chouXuePercent\":0.08,\"baiXuePercent\":0.18,\"apocalypsePercent\":0.32,\"hellPercent\":0.2,\"shenXianPercent\":0.28,\"xingXiuPercent\":0.3,\"heiChiPercent\":0.35,\"shenMoPercent\":0.35,\"xueFengPercent\":0.37,\"jiuZhenPercent\":0.42,\"yingXiongPercent\":0.52,\"xieEPercent\":0.03,\"langXianYuPercent\":0.34,\"wuDangPercent\":0.46,\"wiseManPercent\":0.41,\"zuiMengPercent\":0.47,\"huanBeiPercent\":0.39,\"yuTangPercent\":0.5,\"gu\":-19179830870,\"tan\":-19179830645,\"gai\":84835648024,\"wo\":84835647345,\"shou\":84835647200,\"shi\":-17147360190,\"he\":84835647850,\"she\":-19179830798,\"ji\":84835646832,\"lang\":84835631665,\"chao\":84835631328,\"fu\":-19179830856,\"feng\":84835631553,\"hun\":-19179830908,\"dun\":-19179830923,\"shan\":84835631905}}"
                        );
                }
                // When nDataSize is 2 or 3, a medium body is logged before the short one, so one
                // request yields entries of different sizes.
                if (nDataSize > 1)
                {
                    JsonConsole.Log(LogTags[nTagIdx],
                        $"api/{i}",
                        "{\"content\":{\"area\":\"ro__fufeng\",\"fuFengPercent\":0.01,\"hunDunPercent\":0.01,\"woShouPercent\":0.01,\"shiHeShanPercent\":0.01,\"sheJiPercent\":0.02,\"langChaoPercent\":0.02}"
                        );
                }
                // Logged on every non-assert step, so each such step adds at least one entry.
                JsonConsole.Log(LogTags[nTagIdx],
                    $"api/{i}",
                    "{\"content\":{\"area\":\"ro__fufeng\"}}"
                    );
            }

            yield return pWait;
        }
    }
}
