/*
 * A property attribute for fields that carries an optional Name, which stays null with the
 * parameterless constructor.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Field)]
public class AppSecretAttribute : PropertyAttribute {
    
    public string Name { get; set; }

    public AppSecretAttribute()
    {
    }

    public AppSecretAttribute(string name)
    {
        Name = name;
    }
}
