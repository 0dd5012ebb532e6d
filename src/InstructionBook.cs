/*
 * Help pop-up whose tip and body text come from localised strings chosen by mBookType; clicking
 * the mask or the close button closes it through PopViewManager.
 */
using UnityEngine;

public class InstructionBook : MonoBehaviour
{
    public enum BookType
    {
        Synthesis,
        Forge,
        Break,
        PracticeTower
    }

    public BookType mBookType;
    public GameObject mMask;
    public GameObject mCloseBtn;
    public UILabel mTips;
    public UILabel mInstructionLab;
    public UIPanel selfPanel;
    public UIPanel scrollPanel;
    void Start()
    {
        // Both panels are moved above the depths already in use, with scrollPanel ending above
        // selfPanel so the scrolling text draws on top.
        selfPanel.depth = UIPanel.nextUnusedDepth + 1;
        scrollPanel.depth = UIPanel.nextUnusedDepth + 2;
        UIEventListener.Get(mMask).onClick = Close;
        UIEventListener.Get(mCloseBtn).onClick = Close;
        // Each case pairs a tip key with its matching body key; a BookType without a case leaves
        // both labels as set in the scene.
        switch (mBookType)
        {
            case BookType.Synthesis:
                //合成
                mTips.text = LabelDescManager.GetStr("InstructionBook_Synthesis");
                mInstructionLab.text = LabelDescManager.GetStr("InstructionBook_SynthesisBook");
                break;
            case BookType.Forge:
                //锻造
                mTips.text = LabelDescManager.GetStr("InstructionBook_Forge");
                mInstructionLab.text = LabelDescManager.GetStr("InstructionBook_ForgeBook");
                break;
            case BookType.Break:
                //突破
                mTips.text =LabelDescManager.GetStr("InstructionBook_Break");
                mInstructionLab.text = LabelDescManager.GetStr("InstructionBook_BreakBook");
                break;
            case BookType.PracticeTower:
                //演武
                mTips.text =LabelDescManager.GetStr("InstructionBook_PracticeTower");
                mInstructionLab.text = LabelDescManager.GetStr("InstructionBook_PracticeTowerBook");
                break;
        }
    }

	void Close(GameObject sender)
	{
        PopViewManager.ClosePopPanel(gameObject);
	}
}
