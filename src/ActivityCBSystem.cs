/*
 * Runs a date-window activity whose open state depends only on a function switch. FindTmp keeps
 * the table rows whose begin and end dates enclose the server date, and GetAnnoData turns the rows
 * the base class finds into announcement entries. Entering the activity opens the daily system UI.
 * The entrance button's notify badge for this activity is only ever switched off.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ActivityCBSystem : ActivityBase
{
    public ActivityCBSystem()
    {
        activityType = ENUM_ActivityType.ENUM_ActivityType_1;
    }



    public override void CreateActivityScene()
    {
        SWDApplication.instance.dailyLodSystem.OpenSystemUI(false, null);
    }

    protected override List<I_BaseDBF> FindTmp()
    {
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_29) == 0)
        {
            return null;
        }

        // The server date becomes an integer of the form yyyymmdd, so comparing it with the
        // table's dates as plain integers orders days correctly.
        DateTime now = S_Tools.GetServerDateTime();
        int nowData = 0;
        int.TryParse(now.Year.ToString("0000") + now.Month.ToString("00") + now.Day.ToString("00"), out nowData);

        int RecordSize = GameDataDB.ActivityCBDB.GetDataSize();
        //重排Table的資料將查詢指標指到第一筆
        GameDataDB.ActivityCBDB.ResetByOrder();

        List<I_BaseDBF> lstTmp = new List<I_BaseDBF>();
        for (int i = 0; i < RecordSize; i++)
        {
            S_ActivityCB_Tmp cb = GameDataDB.ActivityCBDB.GetDataByOrder();
            if (cb == null)
            {
                continue;
            }

            //檢查時間及條件
            if (cb.End_Date >= nowData && cb.Begin_Date <= nowData)
            {
                // Both bounds are inclusive, so a row is kept on its first and last day.
                lstTmp.Add(cb);
            }
        }
        return lstTmp;
    }

    public override void PostGetInformation(int GUID, Callback iCallback)
    {
        // Runs the caller's callback first, then clears the badge for this GUID.
        if (iCallback != null)
        {
            iCallback();
        }

        IsOpenNotify(new int[] { GUID });
    }

    public override List<ActivityAnno> GetAnnoData()
    {
        List<S_ActivityCB_Tmp> _acivityData = this.FindActivityTmp<S_ActivityCB_Tmp>();
        // A null list from the base lookup gives null; an empty one gives an empty announcement
        // list.
        if (_acivityData == null)
        {
            return null;
        }
        List<ActivityAnno> _listActivityAnno = new List<ActivityAnno>();
        for (int i = 0; i < _acivityData.Count; i++)
        {
            ActivityAnno data = new ActivityAnno();
            data.activityType = ENUM_ActivityType.ENUM_ActivityType_1;
            data.guid = _acivityData[i].GUID;
            data.uiAt = ResourceManager.Instance.GetUI(_acivityData[i].BulletinAtlas);
            data.sprName = _acivityData[i].BulletinPic;
            data.note = _acivityData[i].Note;
            data.beginData = _acivityData[i].Begin_Date;
            data.endData = _acivityData[i].End_Date;
            _listActivityAnno.Add(data);
        }
        return _listActivityAnno;
    }

    public override void BeforeOpenUI(int iGUID)
    {
        SWDApplication.instance.activitySystem.entranceButton.OnGetInformation();
    }

    public override void IsOpenNotify(int[] parameters)
    {
        // A null array is ignored; otherwise only the first GUID is used, and its badge is always
        // turned off.
        if (parameters == null)
        {
            return;
        }
        //transmit activity guid
        SWDApplication.instance.activitySystem.entranceButton.EnableBoxNotify(false, activityType, parameters[0]);
    }


    /// <summary>
    /// Openness hangs on the function switch alone; the GUID is not checked.
    /// </summary>
    public override bool IsActivityOpen(int iGUID)
    {
        //是否開放
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_29) == 0)
        {
            return false;
        }

        return true;
    }

    public override void RoomBtnEntrance(int iGUID, Callback iCallback)
    {
        // The callback is not used; entry only opens the scene.
        CreateActivityScene();
    }
}
