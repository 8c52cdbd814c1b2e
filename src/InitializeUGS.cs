/*
 * Initializes Unity Gaming Services on start with the environment name set in the inspector,
 * default production; a failure is logged and the game carries on without rethrowing.
 */
using System;
using Unity.Services.Core;
using Unity.Services.Core.Environments;
using UnityEngine;

public class InitializeUGS: MonoBehaviour
{
    public string environment = "production";

    async void Start()
    {
        try
        {
            var options = new InitializationOptions()
                .SetEnvironmentName(environment);

            await UnityServices.InitializeAsync(options);
        }
        catch (Exception exception)
        {
            // An error occurred during services initialization.
            Debug.LogException(exception);
        }
    }
}
