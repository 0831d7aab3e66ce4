/*
 * Plain record of a name, a level number and an index; the two-argument constructor leaves index
 * at 0.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

public class GameInfo : System.Object
{
    public string name;
    public int levelNo;
    public int index;

    public GameInfo(string name, int levelNo)
    {
        this.name = name;
        this.levelNo = levelNo;
    }

    public GameInfo(string name, int levelNo, int index)
    {
        this.name = name;
        this.levelNo = levelNo;
        this.index = index;
    }
}
