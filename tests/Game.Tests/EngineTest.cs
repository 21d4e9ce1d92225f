/*
 * Gives every test a fresh engine: xUnit builds one instance per test, so EngineHost.Reset runs
 * before each test and again on Dispose. Tests run one at a time because they all share
 * EngineHost's static state.
 */
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public abstract class EngineTest : IDisposable
    {
        protected EngineTest()
        {
            EngineHost.Reset();
        }

        public void Dispose()
        {
            EngineHost.Reset();
        }

        protected static T Make<T>(string name = null, params (string field, object value)[] fields) where T : Component
        {
            var go = new GameObject(name ?? typeof(T).Name);
            go.SetActive(false);
            var c = go.AddComponent<T>();
            foreach (var (field, value) in fields) EngineHost.SetField(c, field, value);
            go.SetActive(true);
            return c;
        }
    }
}
