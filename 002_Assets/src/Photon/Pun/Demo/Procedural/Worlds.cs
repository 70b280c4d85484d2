/*
 * Demo world enums whose explicit values are all powers of two, from 4 up to 128.
 */
using UnityEngine;

namespace Photon.Pun.Demo.Procedural
{
    public enum WorldType
    {
        Flat = 4, Standard = 8, Mountain = 16
    }


    public enum WorldSize
    {
        Tiny = 16, Small = 32, Medium = 64, Large = 128
    }


    public enum ClusterSize
    {
        Small = 4, Medium = 16, Large = 64
    }
}
