/*
 * Shows one practice tower ranking row by copying the entry's nickname, rank id and star count
 * into three labels; Start and Update do nothing.
 */
using UnityEngine;

public class ListShow : MonoBehaviour
{
    public UILabel ListLab;
    public UILabel nameLab;
    public UILabel starLab;
    public void Init(PracticeTowerRankData mPracticeTowerRankData)
        {
            nameLab.text = mPracticeTowerRankData.tNickName;
            ListLab.text = mPracticeTowerRankData.mRankId.ToString();
            starLab.text = mPracticeTowerRankData.tStarNum.ToString();
        }
    void Start()
    {
    }

    void Update()
    {
    }
}
