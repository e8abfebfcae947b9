/*
 * Static helpers: NGUI screen size, in-place sorting of int arrays, collecting child objects,
 * joining an array into text, and finding items only in the longer of two arrays.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

class ScreenSize
{
    public int height;
    public int width;
}

class Utils
{
    public static ScreenSize NGUIScreenSize()
    {
        UIRoot root = GameObject.FindObjectOfType<UIRoot>();

        if (root != null)
        {
            ScreenSize size = new ScreenSize();
            // Scales both sides by activeHeight over the screen height. A 1920 by 1080 screen with
            // activeHeight 720 gives a factor of 0.667, so height 720 and width 1280. It returns
            // null when no UIRoot exists.
            float fRealHeightScale = (float)root.activeHeight / Screen.height;
            size.height = Mathf.CeilToInt(Screen.height * fRealHeightScale);
            size.width = Mathf.CeilToInt(Screen.width * fRealHeightScale);
            return size;
        }

        return null;
    }

    /// <summary>
    /// Sorts numbers[left..right], bounds included, in place by whole int value, and returns the
    /// same array. Call it with 0 and Length - 1.
    /// </summary>
    public static int[] UnitsDigitQuickSort(int[] numbers, int left, int right)
    {
        if (left < right)
        {
            // Hoare-style partition around the middle element. The scans stop at the bounds, and
            // the loop ends once i reaches j.
            int middle = numbers[(left + right) / 2];
            int i = left - 1;
            int j = right + 1;

            while (true)
            {
                while (numbers[++i] < middle && i < right) ;
                while (numbers[--j] > middle && j > left) ;
                if (i >= j)
                    break;

                Swap(numbers, i, j);
            }

            // j splits the range: everything up to j is not above the pivot, and everything after
            // j is not below it.
            UnitsDigitQuickSort(numbers, left, j);
            UnitsDigitQuickSort(numbers, j + 1, right);
        }

        return numbers;
    }

    private static void Swap(int[] numbers, int i, int j)
    {
        int number = numbers[i];
        numbers[i] = numbers[j];
        numbers[j] = number;
    }

    public static GameObject[] GetChildsGameObject(Transform trans)
    {
        // The array follows child order. A transform with no children gives an empty array.
        GameObject[] Objs = new GameObject[trans.childCount];
        for (int i = 0; i < trans.childCount; i++)
        {
            Objs[i] = trans.GetChild(i).gameObject;
        }
        return Objs;
    }

    /// <summary>
    /// 数组转字符串
    /// </summary>
    public static string Array2String<T>(T[] value)
    {
        string Result = string.Empty;
        if (value != null)
        {
            foreach (var item in value)
            {
                // Each item is followed by a comma, including the last, so {1, 2} gives "1,2,".
                // Null or empty input gives an empty string.
                Result += item.ToString() + ",";
            }
        }
        return Result;
    }

    /// <summary>
    /// 比较两个数组，定位差异项
    /// </summary>
    public static T[] Except<T>(T[] a, T[] b)
    {
        List<T> Result = new List<T>();

        // Equal lengths return null without comparing any elements.
        if (a.Length == b.Length)
        {
            return null;
        }
        else
        {
            T[] long1;
            T[] other;
            if (a.Length > b.Length)
            {
                long1 = a;
                other = b;
            }
            else
            {
                long1 = b;
                other = a;
            }

            foreach (var item in long1)
            {
                // Keeps items of the longer array that Equals finds nowhere in the shorter one.
                // For a = {1, 2, 3} and b = {2}, the result is {1, 3}. Repeats in the longer array
                // are kept, and an empty result returns null.
                if (!System.Array.Exists(other,
                    delegate(T element)
                    {
                        return element.Equals(item);
                    }))
                {
                    Result.Add(item);
                }
            }
        }

        if (Result.Count > 0)
        {
            return Result.ToArray();
        }
        else
        {
            return null;
        }
    }
}
