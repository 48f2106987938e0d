/*
 * Hands out items in shuffled order so that each item in a set comes up once before any repeats,
 * reshuffling after each full pass. ShuffleBag owns one set and a read position; ShuffleBagManager
 * keys bags by string name and forwards requests to them.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ShuffleBag <T> {

    /// <summary>
    /// Shuffled in place, so an array passed directly to the params constructor is itself
    /// reordered.
    /// </summary>
    private T[] m_ItemList;

    private int m_Num;

    private int m_UseIndex;

    private System.Random rand;
	

    public ShuffleBag(params T[] items) {


        m_ItemList = items;

        m_Num = m_ItemList.Length;

        m_UseIndex = 0;

        rand = new System.Random();

        shuffleItem();//after init ,shuffle first

    }

    public T GetShuffleItem() {
        // An empty bag makes this read throw, since index 0 does not exist.
        T temp = m_ItemList[m_UseIndex];

        m_UseIndex++;
        // After the last item of a pass, the order is reshuffled and reading restarts at the
        // front.
        if (m_UseIndex>= m_Num) {

            shuffleItem();
            m_UseIndex = 0;

        }

        return temp;
    }

    public void ForceShuffle() {

        shuffleItem();
        m_UseIndex = 0;
    }

    private void shuffleItem() {
        for (int i = 0; i < m_Num; i++) {
           
            // Picks from the part not yet fixed, [0, m_Num - i - 1], and swaps it into the last
            // unfixed slot, a Fisher–Yates pass from the back.
            int swapIndex = rand.Next(0, m_Num - i);

            T temp = m_ItemList[m_Num - i-1];
            m_ItemList[m_Num -i-1] = m_ItemList[swapIndex];
            m_ItemList[swapIndex] = temp;

        }

    }

}

public class ShuffleBagManager <T> {

    private   Dictionary<string, ShuffleBag<T>> m_ShuffleBagMap;

    public   ShuffleBagManager() {

        m_ShuffleBagMap = new Dictionary<string, ShuffleBag<T>>();

    }

    public   bool CreateShuffleBag(string name, params T[] items) {

        // A duplicate name leaves the existing bag untouched and reports false.
        if (m_ShuffleBagMap.ContainsKey(name)) return false;

        ShuffleBag<T> sbag = new ShuffleBag<T>(items);

        m_ShuffleBagMap.Add(name, sbag);


        return true;
    }

    public   T GetShuffle(string name) {

        // Unknown names return default(T), which is 0 for int bags.
        if (!m_ShuffleBagMap.ContainsKey(name))
            return default(T);

        return m_ShuffleBagMap[name].GetShuffleItem();
    }
    //only for high flexible consideration.
    public   void ForceShuffle(string name) {
        if (!m_ShuffleBagMap.ContainsKey(name))
            return;

        m_ShuffleBagMap[name].ForceShuffle();


    }
} 
