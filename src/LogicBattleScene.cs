/*
 * Battle-scene logic that loads BattleScene and then advances a load progress by counting Update
 * calls rather than reading real load state.
 */
using UnityEngine;
using com.nucleus.h1;
public class LogicBattleScene: LogicSceneBase
{
    public int count = 0;
    public int AllCount = 40;
    private float fprogress = 0;
    public bool isLoading = true;
    public int MaxCount = 40;
    public override void OnInit()
    {
        base.OnInit();

        count = 0;
        fprogress = 0;
        isLoading = true;
        MaxCount =40;
        InitGameBattle();
    }
    
    public void InitGameBattle()
    {

    }
    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void  Active()
    {
        LoadScene("BattleScene");

    }

    public override void LoadSceneFinish()
    {
        base.LoadSceneFinish();
        // Finishing a scene load restarts the frame count from zero.
        isLoading = true;
        count = 0;
    }
   
    public override void Deactive()
    {
        base.Deactive();
        count = 0;
    }

    public override void Update()
    {
        if (!isLoading)
        {
            return;
        }
        else
        { 
            UpdateLoadProgress();
        }
        
    }

    public void UpdateLoadProgress()
    {
        if (isLoading)
        {
            count++;
            if(count > MaxCount)
            {
                count = MaxCount;
            }


            // Progress is count over AllCount, with count capped at MaxCount. With both at 40,
            // count 20 gives 0.5 and the 40th Update reaches 1.0. If MaxCount were below AllCount,
            // progress would never reach 1 and loading would not end.
            fprogress = (float)count/(float)AllCount;

            if(fprogress >= 1)
            {

                isLoading = false;
            }
        }
    }
}
