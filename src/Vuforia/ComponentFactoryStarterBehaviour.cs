/*
 * On Awake, looks up this type's own instance methods, both public and non-public, and calls each
 * one marked with FactorySetter as a parameterless action. The marked method here installs a new
 * VuforiaBehaviourComponentFactory as BehaviourComponentFactory.Instance.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// This class is expected to be on the same GameObject that holds the Vuforia Behaviour.
    /// It will set the component factory on awake.
    /// </summary>
    public class ComponentFactoryStarterBehaviour : MonoBehaviour
    {
        private void Awake()
        {
            var methods = new List<MethodInfo>();

            // DeclaredOnly limits both searches to methods declared on the runtime type, so
            // inherited methods are skipped.
            methods.AddRange(GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
            methods.AddRange(GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly));

            foreach (var method in methods)
            {
                // A method that carries the attribute more than once is called once for each copy.
                foreach (var attr in method.GetCustomAttributes(true))
                {
                    if (attr is FactorySetter)
                    {
                        // This overload throws if the method does not fit Action, so marked
                        // methods must be void and take no parameters.
                        var action = Delegate.CreateDelegate(typeof(Action), this, method) as Action;

                        if (action != null)
                        {
                            action();
                        }
                    }
                }
            }
        }

        [FactorySetter]
        private void SetBehaviourComponentFactory()
        {
            Debug.Log("Setting BehaviourComponentFactory");
            BehaviourComponentFactory.Instance = new VuforiaBehaviourComponentFactory();
        }
    }
}
