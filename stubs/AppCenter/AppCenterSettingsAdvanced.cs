// Stand-in for App Center's AppCenterSettingsAdvanced: the advanced inspector settings; none is
// read here.
using System;

[Serializable]
public class AppCenterSettingsAdvanced
{
}
