// Stand-in for the Unity Ads SDK's ShowOptions: the callback that receives how a shown ad ended.
using System;

namespace UnityEngine.Advertisements
{
    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }
}
