/*
 * Leaderboard row. OnUpdateData reads RankId, PlayerName and PlayerRank from a JSON entry.
 * OnUpdateSelfData starts from the local player's data and lets a JSON entry override it. Both end
 * in OnRefreshData, which shows a badge for places 1 to 3 and the number otherwise. It then
 * formats the value by board type: "1" maps the score to a tier and "2" shows the raw value.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.UI;
using TMPro;

public class WndNewRankItem : BaseSubWndItem<WndNewRankItemMono>
{
    public WndNewRankItem(WndNewRankItemMono _mono) : base(_mono) { }
    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

    public override void Discard()
    {
        base.Discard();
    }

    public void OnUpdateData(JsonValue json,string _currType)
    {
        string _rankNum = json.Get("RankId").GetString();
        string _playerName = json.Get("PlayerName").GetString();
        int _playerRank = json.Get("PlayerRank").GetInt();
        OnRefreshData(_rankNum, _playerName, _playerRank, _currType);
    }

    public void OnUpdateSelfData(JsonValue json, string _currType)
    {
        // Defaults used when json is null: place "-", the local nickname, and the local value for
        // the board type. Other types leave the value at 0.
        string _rankNum = "-";
        string _playerName = GameDataManager.PlayerNickname;
        int _playerRank = 0;
        if (_currType == "1")
        {
            _playerRank = GameDataManager.PlayerRank;
        }
        else if (_currType == "2")
        {         
            // An empty stored record counts as 0.
            _playerRank = string.IsNullOrEmpty(GameDataManager.PlayerRecordsMax) ? 0 : int.Parse(GameDataManager.PlayerRecordsMax);
        }
        if (json != null)
        {
            _rankNum = json.Get("RankId").GetString();
            _playerName = json.Get("PlayerName").GetString();
            _playerRank = json.Get("PlayerRank").GetInt();
        }
        OnRefreshData(_rankNum, _playerName, _playerRank, _currType);
    }

    private void OnRefreshData(string _rankNum, string _playerName, int _playerRank,string _currType)
    {
        // All badges and the number are hidden first, so a reused row never keeps the previous
        // entry's badge.
        CommonFunction.SetObjActive(mono.objRank_1, false);
        CommonFunction.SetObjActive(mono.objRank_2, false);
        CommonFunction.SetObjActive(mono.objRank_3, false);
        CommonFunction.SetObjActive(mono.txtRankNum.gameObject, false);
        if (_rankNum == "1")
        {
            CommonFunction.SetObjActive(mono.objRank_1, true);
        }
        else if (_rankNum == "2")
        {
            CommonFunction.SetObjActive(mono.objRank_2, true);
        }
        else if (_rankNum == "3")
        {
            CommonFunction.SetObjActive(mono.objRank_3, true);
        }
        else
        {
            CommonFunction.SetObjActive(mono.txtRankNum.gameObject, true);
            CommonFunction.SetText(mono.txtRankNum, _rankNum);
        }
        CommonFunction.SetText(mono.txtRankPlayerName, _playerName);
        if (_currType == "1")
        {
            // A score that matches no tier falls back to the last tier in the list.
            var _rankInfo = BaseRefDataSingleton<RefRankList>.Instance.GetCurrRank(_playerRank);
            if (_rankInfo == null)
            {
                _rankInfo = BaseRefDataSingleton<RefRankList>.Instance.refList[BaseRefDataSingleton<RefRankList>.Instance.refList.Count - 1];
            }
            if (_rankInfo != null)
            {
                CommonFunction.SetObjActive(mono.txtRankValue.gameObject, false);
                // The value is shown only for the tier whose itemId equals the list count, as the
                // score minus 499: 620 shows 121.
                if (_rankInfo.itemId == BaseRefDataSingleton<RefRankList>.Instance.refList.Count)
                {
                    CommonFunction.SetObjActive(mono.txtRankValue.gameObject, true);
                    CommonFunction.SetText(mono.txtRankValue, (_playerRank - 499).ToString());
                }
                CommonFunction.SetText(mono.txtRankName, _rankInfo.GetName());
            }
        }
        else if (_currType == "2")
        {
            CommonFunction.SetObjActive(mono.txtRankValue.gameObject, true);
            CommonFunction.SetText(mono.txtRankValue, _playerRank.ToString());
        }


    }
}
