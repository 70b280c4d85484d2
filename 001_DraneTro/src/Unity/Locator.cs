/*
 * Static service registry keyed by the type argument, with a second map for services keyed by both
 * type and name. Register throws on duplicates, Resolve and Unregister throw when nothing is
 * found, and TryResolve returns the type's default instead. The key is typeof(T), not the
 * service's runtime type, so a service registered under an interface has to be resolved by that
 * same interface.
 */
using System;
using System.Collections.Generic;

namespace DraneTro.Unity
{
	public static class Locator
	{
		public static void Register<T> (T service)
		{
			var type = typeof(T);
			if (m_services.ContainsKey(type)) {
				throw new InvalidOperationException("Service of type " + type.Name + " already registered");
			}

			m_services.Add(type, service);
		}

		public static void Register<T> (T service, string name)
		{
			var type = typeof(T);
			Dictionary<string, object> services;
			// A type's inner map is created on its first named registration and kept even after
			// all its names are removed.
			if (!m_namedServices.TryGetValue(type, out services)) {
				m_namedServices.Add(type, services = new Dictionary<string, object>());
			}

			if (services.ContainsKey(name)) {
				throw new InvalidOperationException("Service of type " + type.Name + " with name " + name + " already registered");
			}

			services.Add(name, service);
		}

		/// <summary>
		/// Searches only the unnamed services.
		/// </summary>
		public static T TryResolve<T>()
		{
			var type = typeof(T);
			object service;
			if (!m_services.TryGetValue(type, out service)) {
				return default(T);
			}

			return (T)service;
		}

		public static T Resolve<T>()
		{
			var type = typeof(T);
			object service;
			if (!m_services.TryGetValue(type, out service))
			{
				throw new InvalidOperationException("Service of type " + type.Name + " not registered");
			}

			return (T)service;
		}

		public static T Resolve<T>(string name)
		{
			var type = typeof(T);
			Dictionary<string, object> services;
			object service = null;
			// Throws when the type has no named services or the name is absent.
			if (!m_namedServices.TryGetValue(type, out services) || !services.TryGetValue(name, out service))
			{
				throw new InvalidOperationException("Service of type " + type.Name + " with name " + name + " not registered");
			}

			return (T)service;
		}

		public static void Unregister<T>()
		{
			var type = typeof(T);
			if (!m_services.Remove(typeof(T))) {
				throw new InvalidOperationException("Service of type " + type.Name + " not registered");
			}
		}

		public static void Unregister<T>(string name)
		{
			var type = typeof(T);
			Dictionary<string, object> services;
			if (!m_namedServices.TryGetValue(type, out services) || !services.Remove(name)) {
				throw new InvalidOperationException("Service of type " + type.Name + " with name " + name + " not registered");
			}
		}

		/// <summary>
		/// Unnamed and named registrations are kept apart, so the same type can appear in both.
		/// </summary>
		private static readonly Dictionary<Type, object> m_services = new Dictionary<Type, object>();
		private static readonly Dictionary<Type, Dictionary<string, object>> m_namedServices = new Dictionary<Type, Dictionary<string, object>>();
	}
}
