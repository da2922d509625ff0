/*
 * Serializable record of one tournament: identity, type, status, prize and scenery ids, and the
 * ordered opponent list PlayerArr. CurrPlayerNum walks through that list as matches are won, and
 * SavePlayerNum is a checkpoint it returns to after a loss. The Multi variants store that
 * checkpoint one below the match to resume. Balance counts wins minus losses and, with the
 * checkpoint, decides CanShowSaveDialog.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[Serializable]
public class Tournament
{
    public enum T_TYPE : int
    {
        INVALID,
        PVP,
        ENDLESS,
        MACHINE,
        MULTI
    }

    public int Id;
    public int IdCup;
    public string Name;
    public string NameID;
    public int Status; // -1-locked, 0-enable, 1-done
    public int IdPrize;
    public bool TakePrize;
    public T_TYPE Type;
    public int IdField;
    public int IdBg;
    public int IdTribune;

    public List<int> PlayerArr = new List<int>();
    public int CurrPlayerNum;
    public int SavePlayerNum;

    public float SpdUp = 0f;
    public float SpdLimit = 0f;

    public int Balance;

    //-----------------------------------------------------//

    public Tournament()
    {
        
    }

    public Tournament(int id, int idCup, string name, string nameid, int status, int idPrize, int idField, int idBg, int idTribune, T_TYPE type)
    {
        this.Id = id;
        this.IdCup = idCup;
        this.Name = name;
        this.NameID = nameid;
        this.Status = status;
        this.IdPrize = idPrize;
        this.IdField = idField;
        this.IdTribune = idTribune;
        this.IdBg = idBg;
        this.Type = type;

        // Tournament 5000 starts with checkpoint -1, the same value MakeMulti uses on a reset, so
        // ResetByLoseMulti returns to opponent 0.
        if (id == 5000 && this.SavePlayerNum == 0)
        {
            this.SavePlayerNum = -1;
        }
    }

    //-----------------------------------------------------//

    public int GetPlayerId()
    {
        // The List indexer throws ArgumentOutOfRangeException if CurrPlayerNum is not a valid
        // index into PlayerArr.
        return this.PlayerArr[this.CurrPlayerNum];
    }

    public bool WonMatch()
    {
        // Moving past the last opponent wins the tournament and resets both counters to 0. E.g.
        // with 3 opponents, a win at index 2 returns true.
        ++this.CurrPlayerNum;

        if (this.CurrPlayerNum >= this.PlayerArr.Count)
        {
            this.SavePlayerNum = 0;
            this.CurrPlayerNum = 0;
            this.Status = (int)ETournStatus.Won;
            return true;
        }
        return false;
    }

    public void ResetByLose()
    {
        this.CurrPlayerNum = this.SavePlayerNum;
    }

    public void ResetByLoseMulti()
    {
        // Multi checkpoints sit one below the match to resume: SaveByAdMulti at match 4 stores 3,
        // and a loss returns to 4. A stored -1 gives 0, and the clamp raises anything lower to 0.
        this.CurrPlayerNum = this.SavePlayerNum + 1;
        if (this.CurrPlayerNum < 0)
        {
            this.CurrPlayerNum = 0;
        }
    }

    public void SaveByAd()
    {
        this.SavePlayerNum = this.CurrPlayerNum;
    }

    public void SaveByAdMulti()
    {
        this.SavePlayerNum = this.CurrPlayerNum - 1;
    }

    public float GetValidity()
    {
        // Progress fraction with ±0.1 noise, e.g. index 1 of 4 opponents gives 0.5, drawn from 0.4
        // to 0.6.
        float val = (float)(this.CurrPlayerNum + 1) / this.PlayerArr.Count;
        val = UnityEngine.Random.Range(val - 0.1f, val + 0.1f);
        return val;
    }

    public void MakeEndless()
    {
        this.Status = (int)ETournStatus.Started;
        this.CurrPlayerNum = 0;
        this.SavePlayerNum = 0;
        // The int Random.Range excludes its upper bound, so field and tribune share an id from 0
        // to 10 and the background is 0 to 2.
        int val = UnityEngine.Random.Range(0, 11);
        this.IdField = val;
        this.IdTribune = val;
        this.IdBg = UnityEngine.Random.Range(0, 3);
    }

    public override string ToString()
    {
        return string.Format("[Tournament] " + this.Name);
    }

    public void ChangeMachines()
    {
        for (int i = 0; i != this.PlayerArr.Count; ++i)
        {
            // Here PlayerArr entries index TournamentLogic.Machines, and each one's shot order is
            // reshuffled.
            MonoBehaviourSingleton<TournamentLogic>.Instance.Machines[this.PlayerArr[i]].ChangeShots();
        }
    }

    public void ForceUnLocked()
    {
        this.Status = (int)ETournStatus.Won;
        PersistenceData.Instance.SaveData.SkinTab[this.IdPrize] = 1;
    }

    public void ForceHalfUnLocked()
    {
        this.Status = (int)ETournStatus.Started;
    }

    public bool CanShowSaveDialog()
    {
        // True only when the player is at least two matches past the checkpoint and has more wins
        // than losses, e.g. checkpoint 0, current 2, Balance 1.
        return this.CurrPlayerNum > this.SavePlayerNum + 1 && this.Balance > 0;
    }

    public void RefreshBalance(bool won)
    {
        if (won)
        {
            this.Balance++;
        }
        else
        {
            this.Balance--;
        }
    }

    public void MakeMulti(int bg, int field, bool resetProgress = false)
    {
        this.Status = (int)ETournStatus.Started;
        if (resetProgress)
        {
            this.CurrPlayerNum = 0;
            this.SavePlayerNum = -1;
        }
        this.TakePrize = false;
        this.IdField = field;
        this.IdTribune = field;
        this.IdBg = bg;
        // The prize is a random free multiplayer skin, or the fixed id 78 when the list is empty.
        List<int> freeSkins = PersistenceData.Instance.SaveData.GetFreeMulti();
        if (freeSkins.Count == 0)
        {
            this.IdPrize = 78;
        }
        else
        {
            this.IdPrize = freeSkins[UnityEngine.Random.Range(0, freeSkins.Count)];
        }
    }
}
