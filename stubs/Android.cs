// Stand-in for Unity's bridge to Android Java classes: it makes the C# stand-in of a Java class
// found by its full name and calls its methods by name.
using System;
using System.Reflection;
using UnityEngine;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        private object instance;

        public AndroidJavaObject(string className, params object[] args)
        {
            instance = Activator.CreateInstance(typeof(AndroidJavaObject).Assembly.GetType(className, true), args);
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return (T)Invoke(methodName, args);
        }

        private object Invoke(string methodName, object[] args)
        {
            return instance.GetType().GetMethod(methodName).Invoke(instance, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}

namespace com.example.googleplayplugin
{
    // Stand-in for the Java AdMob plugin: it prints what it is asked to do.
    public class playads
    {
        private string unitId;

        public void playintads(string unitId)
        {
            this.unitId = unitId;
            Engine.Log("AdMob: interstitial requested for " + unitId);
        }

        public bool isInterstitialLoaded()
        {
            return unitId != null;
        }

        public void displayInterstitial()
        {
            Engine.Log("AdMob: interstitial " + unitId + " displayed");
        }
    }
}
