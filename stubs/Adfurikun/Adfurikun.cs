// Stand-in for the Adfurikun ad SDK (banner, interstitial and rewarded video ads): no ad is shown;
// each call is reported through Debug.Log and answered through SendMessage as the SDK would.
using System.Collections;
using UnityEngine;

namespace AdFurikun.ADF_Json
{
    public class AdfurikunUtility : MonoBehaviour
    {
        public void showBannerAd(int index) => Debug.Log($"Adfurikun banner {index} shown");
        public void hideBannerAd(int index) => Debug.Log($"Adfurikun banner {index} hidden");

        // 表示して閉じた
        public void showIntersAd(GameObject target, int index)
        {
            Debug.Log($"Adfurikun interstitial {index} shown and closed");
            target.SendMessage("AdfurikunIntersAdClose", index);
        }
    }

    public class AdfurikunMovieRewardUtility : MonoBehaviour
    {
        public enum ADF_MovieStatus { NONE, READY, PLAY, FINISH, CLOSE, FAIL }

        // テストが立てると再生に失敗する
        public static bool fail;
        GameObject target;

        public void setMovieRewardSrcObject(GameObject go) => target = go;

        public void playMovieReward()
        {
            if (fail)
            {
                Debug.Log("Adfurikun movie reward failed");
                Send(ADF_MovieStatus.FAIL);
                return;
            }
            Debug.Log("Adfurikun movie reward played to its end");
            Send(ADF_MovieStatus.PLAY);
            Send(ADF_MovieStatus.FINISH);
            Send(ADF_MovieStatus.CLOSE);
        }

        void Send(ADF_MovieStatus s) => target.SendMessage("MovieRewardCallback", new ArrayList { (int)s });
    }
}
