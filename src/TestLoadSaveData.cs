using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

public class TestLoadSaveData : MonoBehaviour
{
    WaveEnemyInfo waveInfo;

    List<Level> levelsLeft; //mảng lưu phần màn chưa parse

    /// <summary>
    /// Creates an empty WaveEnemyInfo. Update does nothing.
    /// </summary>
    void Start()
    {
        waveInfo = new WaveEnemyInfo();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
