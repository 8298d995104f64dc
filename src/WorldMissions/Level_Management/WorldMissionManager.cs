/*
 * Tracks one world's missions in five typed lists that subclass Load methods fill, counting
 * completions against TOTAL_NUMBER_OF_MISSIONS. An Unlock call flips a matching mission from 0 to
 * 1 and calls incrementMissionsComplete, which updates missionDisplayText and the bonus message,
 * runs the world unlock animation and UnlockWorldObstacle once the total is reached, then saves
 * everything through SaveGame. Swag missions first count progress and unlock only when
 * IncrementProgress reports the goal. Each mission's playerPrefsKey is both its lookup key and its
 * save key. missionDisplayText, and worldUnlockingAnimation for the final unlock, must be assigned
 * before unlocking.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class WorldMissionManager {

    /// <summary>
    /// These match the stored 0/1 values of Mission.playerPrefsValue.
    /// </summary>
    const int UNLOCKED = 1;
    const int LOCKED = 0;

    /// <summary>
    /// Raised only by incrementMissionsComplete; subclasses persist it through
    /// SaveCompletedMissions.
    /// </summary>
    public int completedMissions;
    /// <summary>
    /// Never assigned here; getNumMissions gives the list total, but nothing here calls it.
    /// </summary>
    public int TOTAL_NUMBER_OF_MISSIONS;
    public int CURRENT_WORLD_CONSTANT;
    
    public List<DriftMission> driftMissionList;
    public List<SpinMission> spinMissionList;
    public List<DonutMission> donutMissionList;
    public List<SwagMission> swagMissionList;
    public List<JumpMission> jumpMissionList;

    public TextMesh missionDisplayText;
    public TextMesh missionDescriptionText;
    public WorldUnlockingAnimation worldUnlockingAnimation;

    /// <summary>
    /// The lists start empty, so lookups made before loading log not found and return false.
    /// </summary>
    public WorldMissionManager() {
    	driftMissionList = new List<DriftMission> ();
		spinMissionList = new List<SpinMission> ();
		donutMissionList = new List<DonutMission> ();
		swagMissionList = new List<SwagMission> ();
		jumpMissionList = new List<JumpMission> ();
	}

    /// <summary>
    /// Called from incrementMissionsComplete on each increment that leaves the count at or above
    /// the total.
    /// </summary>
    public abstract void UnlockWorldObstacle();
    
    public abstract void LoadDriftMissions();
    public abstract void LoadSpinMissions();
    public abstract void LoadDonutMissions();
    public abstract void LoadJumpMissions();
    public abstract void LoadSwagMissions();

    public abstract void SaveCompletedMissions();

    /// <summary>
    /// Acts only at or above the total, where the difference is 0 or less, so the text always ends
    /// as "0"; e.g. 7 of 6 first writes "-1" and then "0". Below the total it changes nothing.
    /// </summary>
    public void CheckAllMissionsComplete() {
        if (completedMissions >= TOTAL_NUMBER_OF_MISSIONS) {
            missionDisplayText.text = string.Empty + (TOTAL_NUMBER_OF_MISSIONS - completedMissions);
            if (TOTAL_NUMBER_OF_MISSIONS - completedMissions <= 0) {
                missionDisplayText.text = "0";
            }
        }
    }

    public int getNumMissions() {
    	return driftMissionList.Count + spinMissionList.Count + donutMissionList.Count + swagMissionList.Count + jumpMissionList.Count;
    }

    /// <summary>
    /// Unlocks from every list land here. Each call at or above the total repeats the completion
    /// steps: with a total of 6, both a 6th and a 7th unlock start the unlock animation and call
    /// UnlockWorldObstacle.
    /// </summary>
    public void incrementMissionsComplete() {
    	completedMissions++;
        if (completedMissions >= TOTAL_NUMBER_OF_MISSIONS) {
            Debug.Log ("ALL MISSIONS FOR WORLD " + CURRENT_WORLD_CONSTANT + " COMPLETE: " + completedMissions);
            // Always true in this branch, since the count is at or above the total.
            if (TOTAL_NUMBER_OF_MISSIONS - completedMissions <= 0) {
                missionDisplayText.text = "0";
            }
            BonusDisplay.MissionComplete ("WORLD " + CURRENT_WORLD_CONSTANT + " MISSIONS COMPLETE");
            VibrationSingleton.instance.VibrateLeftMotor (2f, 0.5f);
            worldUnlockingAnimation.Begin ();
            UnlockWorldObstacle ();
        } else {
            // E.g. a total of 6 with 4 done shows "2" and the bonus text "missions 4|6".
            missionDisplayText.text = string.Empty + (TOTAL_NUMBER_OF_MISSIONS - completedMissions);
            BonusDisplay.MissionComplete ("missions " + completedMissions + "|" + TOTAL_NUMBER_OF_MISSIONS);
        }
        Debug.Log ("COMPLETED MISSIONS: " + completedMissions);
    	// Saving after each increment writes every list and the count.
    	Save ();
    }

    #region Is Mission Unlocked?

    /// <summary>
    /// Returns on the first matching key; an unknown key logs an error and returns false, the same
    /// result as a locked mission. The four methods below repeat this over their own lists.
    /// </summary>
    public virtual bool isDriftMissionUnlocked (string missionConstant) {
    	foreach (DriftMission driftMission in driftMissionList) {
    		if (missionConstant == driftMission.playerPrefsKey) {
    			if (driftMission.playerPrefsValue == UNLOCKED) {
    				return true;
    			} else {
    				return false;
    			}
    		}
    	}
    	Debug.Log ("Error: Mission not found: " + missionConstant);
    	return false;
    }

    public virtual bool isSpinMissionUnlocked (string missionConstant) {
    	foreach (SpinMission spinMission in spinMissionList) {
    		if (missionConstant == spinMission.playerPrefsKey) {
    			if (spinMission.playerPrefsValue == UNLOCKED) {
    				return true;
    			} else {
    				return false;
    			}
    		}
    	}
    	Debug.Log ("Error: Mission not found: " + missionConstant);
    	return false;
    }

    public virtual bool isDonutMissionUnlocked (string missionConstant) {
    	foreach (DonutMission donutMission in donutMissionList) {
    		if (missionConstant == donutMission.playerPrefsKey) {
    			if (donutMission.playerPrefsValue == UNLOCKED) {
    				return true;
    			} else {
    				return false;
    			}
    		}
    	}
    	Debug.Log ("Error: Mission not found: " + missionConstant);
    	return false;
    }

    public virtual bool isSwagMissionUnlocked (string missionConstant) {
    	foreach (SwagMission swagMission in swagMissionList) {
    		if (missionConstant == swagMission.playerPrefsKey) {
    			if (swagMission.playerPrefsValue == UNLOCKED) {
    				return true;
    			} else {
    				return false;
    			}
    		}
    	}
    	Debug.Log ("Error: Mission not found: " + missionConstant);
    	return false;
    }

    public virtual bool isJumpMissionUnlocked (string missionConstant) {
    	foreach (JumpMission jumpMission in jumpMissionList) {
    		if (missionConstant == jumpMission.playerPrefsKey) {
    			if (jumpMission.playerPrefsValue == UNLOCKED) {
    				return true;
    			} else {
    				return false;
    			}
    		}
    	}
    	Debug.Log ("Error: Mission not found: " + missionConstant);
    	return false;
    }
    #endregion
    #region Unlock Mission

    /// <summary>
    /// Unlike the lookups, this keeps scanning after a match, so each duplicate key unlocks and
    /// counts separately; an unknown key does nothing. The four methods below repeat this over
    /// their own lists.
    /// </summary>
    public virtual void UnlockDriftMission(string missionConstant) {
    	foreach (DriftMission driftMission in driftMissionList) {
    		if (missionConstant == driftMission.playerPrefsKey) {
    			if (driftMission.playerPrefsValue == LOCKED) {
    				driftMission.playerPrefsValue = UNLOCKED;
    				incrementMissionsComplete();
    			} else {
    				Debug.Log ("Warning: Attempted to Unlock an already Unlocked mission.");
    			}
    		}
    	}
    }


    public virtual void UnlockSpinMission(string missionConstant) {
    	foreach (SpinMission spinMission in spinMissionList) {
    		if (missionConstant == spinMission.playerPrefsKey) {
    			if (spinMission.playerPrefsValue == LOCKED) {
    				spinMission.playerPrefsValue = UNLOCKED;
    				incrementMissionsComplete();
    			} else {
    				Debug.Log ("Warning: Attempted to Unlock an already Unlocked mission.");
    			}
    		}
    	}
    }

    public virtual void UnlockDonutMission(string missionConstant) {
    	foreach (DonutMission donutMission in donutMissionList) {
    		if (missionConstant == donutMission.playerPrefsKey) {
    			if (donutMission.playerPrefsValue == LOCKED) {
    				donutMission.playerPrefsValue = UNLOCKED;
    				incrementMissionsComplete();
    			} else {
    				Debug.Log ("Warning: Attempted to Unlock an already Unlocked mission.");
    			}
    		}
    	}
    }

    public virtual void UnlockJumpMission(string missionConstant) {
        foreach (JumpMission jumpMission in jumpMissionList) {
            if (missionConstant == jumpMission.playerPrefsKey) {
                if (jumpMission.playerPrefsValue == LOCKED) {
                    jumpMission.playerPrefsValue = UNLOCKED;
                    incrementMissionsComplete();
                } else {
                    Debug.Log ("Warning: Attempted to Unlock an already Unlocked mission.");
                }
            }
        }
    }

    public virtual void UnlockSwagMission(string missionConstant) {
    	foreach (SwagMission swagMission in swagMissionList) {
    		if (missionConstant == swagMission.playerPrefsKey) {
    			if (swagMission.playerPrefsValue == LOCKED) {
    				swagMission.playerPrefsValue = UNLOCKED;
    				incrementMissionsComplete();
    			} else {
    				Debug.Log ("Warning: Attempted to Unlock an already Unlocked mission.");
    			}
    		}
    	}
    }

    /// <summary>
    /// Writes 0 under the given key straight to SaveGame, touching no list and not calling
    /// SaveGame.Save.
    /// </summary>
    public virtual void UnlockSwagIndexMission(string missionConstant) {
        SaveGame.SetInt(missionConstant, 0);
        Debug.Log("swag index unlocked: " + missionConstant);
    }

    #endregion
    #region Increment Mission Progress

    /// <summary>
    /// IncrementProgress returns false only at GOAL-1 and leaves progress there; with GOAL 5,
    /// progress 0..3 steps to 1..4 with a "found n|5" message, and the next call unlocks the
    /// mission instead. Progress reaches SaveGame only when Save runs, which here happens only on
    /// that unlock.
    /// </summary>
    public virtual void IncrementSwagMission(string missionConstant) {
        foreach (SwagMission swagMission in swagMissionList) {
            if (missionConstant == swagMission.playerPrefsKey) {
                if (swagMission.playerPrefsValue == LOCKED) {
                    bool isStillCounting = swagMission.IncrementProgress();
                    if (!isStillCounting) {
                        UnlockSwagMission(missionConstant);
                    } else {
                        BonusDisplay.MissionComplete("found " + swagMission.playerPrefsValue_Progress + "|" + swagMission.GOAL);
                    }
                } else {
                    Debug.Log ("Warning: Attempted to modify an already Unlocked mission.");
                }
            }
        }
    }

    #endregion

    /// <summary>
    /// Calls the subclass loaders in drift, spin, donut, jump, swag order.
    /// </summary>
    public virtual void LoadMissions () {
        LoadDriftMissions();
        LoadSpinMissions();
        LoadDonutMissions();
        LoadJumpMissions();
        LoadSwagMissions();
    }

    /// <summary>
    /// Writes the count first, then every mission's 0/1 value and the swag progress, and flushes
    /// once at the end.
    /// </summary>
    public virtual void Save() {
        SaveCompletedMissions();
    	SaveDriftMissions();
    	SaveSpinMissions();
    	SaveDonutMissions();
        SaveJumpMissions();
    	SaveSwagMissions();
        
        SaveGame.Save ();
    }

    void SaveDriftMissions() {
    	foreach (DriftMission driftMission in driftMissionList) {
            SaveGame.SetInt(driftMission.playerPrefsKey,driftMission.playerPrefsValue);
    	}
    }

    void SaveSpinMissions() {
    	foreach (SpinMission spinMission in spinMissionList) {
            SaveGame.SetInt(spinMission.playerPrefsKey, spinMission.playerPrefsValue);
    	}
    }

    void SaveDonutMissions() {
    	foreach (DonutMission donutMission in donutMissionList) {
    		SaveGame.SetInt (donutMission.playerPrefsKey, donutMission.playerPrefsValue);
    	}
    }

    void SaveJumpMissions() {
        foreach (JumpMission jumpMission in jumpMissionList) {
            SaveGame.SetInt (jumpMission.playerPrefsKey, jumpMission.playerPrefsValue);
        }
    }

    /// <summary>
    /// Public, but unlike Save it does not call SaveGame.Save itself.
    /// </summary>
    public void SaveSwagMissions() {
    	foreach (SwagMission swagMission in swagMissionList) {
    		SaveGame.SetInt (swagMission.playerPrefsKey, swagMission.playerPrefsValue);
            SaveGame.SetInt (swagMission.playerPrefsKey_Progress, swagMission.playerPrefsValue_Progress);
    	}
    }
}
