/*
 * Holds the player's student list, the teacher's nickname and the last activated exchange card,
 * each filled from binary packets. It also provides helpers that resolve head images and student
 * reward entries through downLoadDataManager. StudentInit clears the student dictionary and reuses
 * StudentChange, which merges records by user id so repeated updates modify the same StudentData.
 * GetHeadImg on the manager builds the list of hero definitions offered as avatar choices.
 */
using System.Collections.Generic;
using System.IO;

public class StudentData
{	//学生  统帅
    public int tStudentUserId;//学生的统帅ID
    public string tStudentNickName;//学生统帅昵称
    public int tStudentLv;//学生统帅的等级
    public int tGetRewardLv;//领取奖励的等级
    public int tHeadImgId;//学生的头像

	//能不能领奖
    public bool IsCanGetReward()
    {
        // Both reward helpers pass the student's current level and the level already rewarded; the
        // decision itself is made in downLoadDataManager.
        return Singleton<UserDataManager>.Instance.downLoadDataManager.IsCanGetStudentReward(tStudentLv, tGetRewardLv);

    }

	//获取统帅领取奖励表
    public StudentRewardPro GetStudentRewardPro()
    {
        return Singleton<UserDataManager>.Instance.downLoadDataManager.GetStudentRewardPro(tStudentLv, tGetRewardLv);
    }

	//头像
    public string GetHeadImg()
    {
        // A head image id with no hero entry falls back to the image of entry 1101 in heroProList.
        HeroPro dataHeroPro = Singleton<UserDataManager>.Instance.downLoadDataManager.GetHeroProNotErr(tHeadImgId);
        if (dataHeroPro != null)
        {
            return dataHeroPro.tImgName;
        }
        return Singleton<UserDataManager>.Instance.downLoadDataManager.heroProList[1101].tImgName;
    }
}




public class GetTeacherNameMsg
{	////得到先师的昵称
    public string tNickName;//先师的昵称
}





public class GetExchangeCardUseMsg
{	//激活互换卡信息
    public ExchangeCardPro mExchangeCardPro;//激活卡片表
}


public class SetDataManager
{	//设置数据管理
    public Dictionary<int, StudentData> mStudentDataList = new Dictionary<int, StudentData>();//统帅的学生列表

    public GetTeacherNameMsg mGetTeacherNameMsg = new GetTeacherNameMsg();//先师昵称信息
    public GetExchangeCardUseMsg mGetExchangeCardUseMsg = new GetExchangeCardUseMsg();//激活互换信息

    /// <summary>
    /// Collects one hero definition per tHeroNameProId among owned heroes. Keying by that id means
    /// several heroes sharing it yield one entry. The id matching the current avatar is excluded.
    /// If the avatar id has no hero entry, heroNowId stays 0 and no owned hero is excluded unless
    /// one has name id 0.
    /// </summary>
    public List<HeroPro> GetHeadImg()
    {
        Dictionary<int, HeroPro> tempList = new Dictionary<int, HeroPro>();
        List<HeroPro> getList = new List<HeroPro>();
        int headImgId = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_HEAD_IMG_ID);
        HeroPro dataHeroPro = Singleton<UserDataManager>.Instance.downLoadDataManager.GetHeroProNotErr(headImgId);
        int heroNowId = 0;//现在的头像，被取出
        if (dataHeroPro != null)
        {
            heroNowId = dataHeroPro.tHeroNameProId;
        }
        foreach (HeroData tmpHeroData in Singleton<UserDataManager>.Instance.heroDataManager.heroDataList.Values)
        {

            if (heroNowId != tmpHeroData.heroPro.tHeroNameProId)
            {
                // The definition is fetched by the name id, not by the owned hero's own
                // definition.
                tempList[tmpHeroData.heroPro.tHeroNameProId] = Singleton<UserDataManager>.Instance.downLoadDataManager.GetHeroPro(tmpHeroData.heroPro.tHeroNameProId);
            }
        }
        foreach (HeroPro tmpHeroData in tempList.Values)
        {
            getList.Add(tmpHeroData);
        }
        return getList;
    }

	//初始化,清空
    public void StudentInit(BinaryReader br)
    {
        mStudentDataList.Clear();
        StudentChange(br);
    }
	//改变
    public void StudentChange(BinaryReader br)
    {
        int studentCount = br.ReadInt32();//统帅学生的数量
        for (int j = 0; j < studentCount; j++)
        {
            int tStudentUserId = br.ReadInt32();
            StudentData tmpStudentData = null;
            // Per student: Int32 user id, a nickname string read by PacketManager, then level,
            // rewarded level and head image id as Int32 values.
            if (mStudentDataList.ContainsKey(tStudentUserId))
            {
                tmpStudentData = mStudentDataList[tStudentUserId];
            }
            else
            {
                tmpStudentData = new StudentData();
                tmpStudentData.tStudentUserId = tStudentUserId;
                mStudentDataList[tmpStudentData.tStudentUserId] = tmpStudentData;
            }
            tmpStudentData.tStudentNickName = Singleton<PacketManager>.Instance.GetString(br);
            tmpStudentData.tStudentLv = br.ReadInt32();
            tmpStudentData.tGetRewardLv = br.ReadInt32();
            tmpStudentData.tHeadImgId = br.ReadInt32();
        }
    }

	//得到先师名字的信息
    public void InitGetTeacherNameMsg(BinaryReader br)
    {
        mGetTeacherNameMsg.tNickName = Singleton<PacketManager>.Instance.GetString(br);
        // The name is kept both in this message object and in the user attributes.
        Singleton<UserDataManager>.Instance.mUserAttr.tTeachNickName = mGetTeacherNameMsg.tNickName;
    }

	//删除统帅的学生
    public void DeleteStudent(int studentUserId)
    {
        if (mStudentDataList.ContainsKey(studentUserId))
        {
            mStudentDataList.Remove(studentUserId);
        }
        else
        {
            // An unknown id is only logged and leaves the dictionary unchanged, so a repeated
            // delete does not throw.
            Debuger.LogError("DeleteStudent stuudent not found, id = " + studentUserId);
        }
    }
	
	//激活互换卡的信息
    public void InitGetExchangeCardUseMsg(BinaryReader br)
    {
        int proId = br.ReadInt32();
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.mExchangeCardProList.ContainsKey(proId))
        {
            mGetExchangeCardUseMsg.mExchangeCardPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mExchangeCardProList[proId];
        }
        else
        {
            Debuger.LogError("InitGetExchangeCardUseMsg proid err, proId = " + proId);
            // Set to null on an unknown id so the message never keeps the previously activated
            // card after a failed lookup.
            mGetExchangeCardUseMsg.mExchangeCardPro = null;
        }
    }

}
