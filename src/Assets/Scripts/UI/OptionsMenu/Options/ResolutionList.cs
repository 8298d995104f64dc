/*
 * Builds, on first use, a fixed table of nineteen resolutions in a static list shared by every
 * caller. Both accessors build the table when it is null, so no setup call is needed. Index 0 is a
 * 0 x 0 entry, like the 0 width and height that SettingsManager.SetFullscreen treats as "use the
 * current screen resolution". The other entries follow in the order they are added.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Options Menu - resolution list
/// </summary>
public class ResolutionList
{
    /// <summary>
    /// Public and mutable: any caller can edit or replace it, and setting it to null makes the next
    /// access rebuild it.
    /// </summary>
    public static List<Resolution> resolutionList;

    public static List<Resolution> GetList()
    {
        if (resolutionList == null)
        {
            InitResolutions();
        }

        return resolutionList;
    }

    public static Resolution GetResolution(int index)
    {
        if (resolutionList == null)
        {
            InitResolutions();
        }

        // There is no bounds check. Valid indexes are 0 to 18, and a value outside that range
        // throws. For example, GetResolution(15) returns 1920 x 1080.
        return resolutionList[index];
    }

    private static void InitResolutions()
    {
        // Runs only when the field is null, creating a new list each time.
        resolutionList = new List<Resolution>();
        // Resolution is a struct, so each one starts with zero fields. Refresh rate is left at
        // that zero default for every entry.
        Resolution r_auto = new Resolution();   //auto 0 x 0
        r_auto.width = 0;
        r_auto.height = 0;

        Resolution r_res1024768 = new Resolution(); //1024x768 
        r_res1024768.width = 1024;
        r_res1024768.height = 768;

        Resolution r_res1152864 = new Resolution();     //1152x864
        r_res1152864.width = 1152;
        r_res1152864.height = 864;

        Resolution r_res1280720 = new Resolution();   //1280x720
        r_res1280720.width = 1280;
        r_res1280720.height = 720;

        Resolution r_res1280800 = new Resolution();  //1280x800
        r_res1280800.width = 1280;
        r_res1280800.height = 800;

        Resolution r_res1280960 = new Resolution();  //1280x960
        r_res1280960.width = 1280;
        r_res1280960.height = 960;

        Resolution r_res12801024 = new Resolution();  //1280x1024
        r_res12801024.width = 1280;
        r_res12801024.height = 1024;

        Resolution r_res1360768 = new Resolution();     //1360x768
        r_res1360768.width = 1360;
        r_res1360768.height = 768;

        Resolution r_res1366768 = new Resolution(); //1366x768
        r_res1366768.width = 1366;
        r_res1366768.height = 768;

        Resolution r_res14001050 = new Resolution();    //1400x1050
        r_res14001050.width = 1400;
        r_res14001050.height = 1050;

        Resolution r_res14401050 = new Resolution();    //1440x1050
        r_res14401050.width = 1440;
        r_res14401050.height = 1050;

        Resolution r_res1440900 = new Resolution();     //1440x900
        r_res1440900.width = 1440;
        r_res1440900.height = 900;

        Resolution r_res1600900 = new Resolution();     //1600x900
        r_res1600900.width = 1600;
        r_res1600900.height = 900;

        Resolution r_res16001024 = new Resolution();     //1600x1024
        r_res16001024.width = 1600;
        r_res16001024.height = 1024;

        Resolution r_res16801050 = new Resolution();    //1680x1050
        r_res16801050.width = 1680;
        r_res16801050.height = 1050;

        Resolution r_res19201080 = new Resolution();    //1920x1080
        r_res19201080.width = 1920;
        r_res19201080.height = 1080;

        Resolution r_res19201200 = new Resolution();    //1920x1200
        r_res19201200.width = 1920;
        r_res19201200.height = 1200;

        Resolution r_res25601080 = new Resolution();    //2560x1080
        r_res25601080.width = 2560;
        r_res25601080.height = 1080;

        Resolution r_res25601440 = new Resolution();    //2560x1440
        r_res25601440.width = 2560;
        r_res25601440.height = 1440;

        // Insertion order sets the indexes. The entries are grouped by width but not strictly
        // sorted: 1440 x 1050 comes before 1440 x 900.
        resolutionList.Add(r_auto);
        resolutionList.Add(r_res1024768);
        resolutionList.Add(r_res1152864);
        resolutionList.Add(r_res1280720);
        resolutionList.Add(r_res1280800);
        resolutionList.Add(r_res1280960);
        resolutionList.Add(r_res12801024);
        resolutionList.Add(r_res1360768);
        resolutionList.Add(r_res1366768);
        resolutionList.Add(r_res14001050);
        resolutionList.Add(r_res14401050);
        resolutionList.Add(r_res1440900);
        resolutionList.Add(r_res1600900);
        resolutionList.Add(r_res16001024);
        resolutionList.Add(r_res16801050);
        resolutionList.Add(r_res19201080);
        resolutionList.Add(r_res19201200);
        resolutionList.Add(r_res25601080);
        resolutionList.Add(r_res25601440);
    }
}
