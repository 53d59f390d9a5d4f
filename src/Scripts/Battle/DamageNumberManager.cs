/*
 * Turns a non-negative BigInteger into a 15-slot sprite array and hands it to a new DamageNumber
 * child for display. The slots form three groups of four digit slots, each group followed by a
 * unit slot. They are filled left to right from the most significant digit, so each unit sprite
 * follows the four-digit group it scales. Negative values return without creating anything.
 */
using UnityEngine;

public class DamageNumberManager : MonoBehaviour
{
    public GameObject damageNumber;
    [SerializeField]
    private Sprite[] spriteNumbers;
    [SerializeField]
    private Sprite[] spriteUnits;

    public DamageNumberManager() { }

    public void GenerateDamageNumber(System.Numerics.BigInteger value)
    {
        const int RESULT_LENGTH = 15;

        // []の表示する並びは単位の小さな順
        Sprite[] results = new Sprite[RESULT_LENGTH];


        // ---------------------------------------------------------------------------------------
        // 負の数は仕様上存在しないので問答無用で返却する
        // ダメージ数値の計算の時点で検出すること。

        if (value < 0) {
            return;
        }

        // =======================================================================================
        //
        // ※ここからの処理 value>=0 と仮定する
        //
        // =======================================================================================

        string s = value.ToString();
        int len = s.Length;
        // pos_head is the string index read by the first digit slot, and negative values give
        // leading blank slots. Up to 12 digits the number is right-aligned, so 12345 gives -7.
        // Beyond 12 digits it aligns to four-digit groups, so 13 digits gives -3 and only the top
        // nine digits fit.
        int pos_head = (len <= 12) ? (len - 12) : ((len % 4) - 4) % 4;

        // =======================================================================================
        // units 配列と、results 配列の単位(5で割った余りが4の要素)を対応づける処理

        int units_offset = 0;
        System.Numerics.BigInteger work = value;
        // units_offset counts the whole four-digit groups above the first (12345 gives 1) and
        // picks the unit sprite for each unit slot.
        while (work >= 10000) {
            work /= 10000;
            units_offset++;
        }


        // =======================================================================================
        // results の全パラメータを決定
        // =======================================================================================

        for (int i = 0; i < RESULT_LENGTH; i++) {
            // Slots 4, 9 and 14 are unit slots; the other twelve hold digits.
            if (i % RESULT_LENGTH % 5 == 4) {
                //
                // μ とか M とかの単位
                //
                if (pos_head <= 0) {
                    // A unit slot stays null until at least one digit has been placed.
                    continue;
                }

                if (units_offset > 0) {
                    units_offset--;
                    // Each unit slot shown takes the next lower unit index. For 12345 the output
                    // reads 1, spriteUnits[0], 2345, and slot 14 stays null. Unit indices of 12
                    // and above show nothing.
                    results[i] = (units_offset < 12) ? spriteUnits[units_offset] : null;
                } else {
                    results[i] = null;
                }

            } else {
                //
                // 半角数字
                //
                if (pos_head >= 0) {
                    // 正の値
                    int index = int.Parse(s.Substring(pos_head, 1));
                    results[i] = spriteNumbers[index];
                }  else {
                    results[i] = null;
                }

                pos_head++;
            }
        }



        // ---------------------------------------------------------------------------------------

        GameObject o = Instantiate<GameObject>(damageNumber);
        o.transform.parent = transform;

        DamageNumber impl = o.GetComponent<DamageNumber>();

        impl.PopUpDamageNumber(results);
    }
}
