// Stand-in for the Unity.Configuration package, which no registry here serves. LoadConfiguration reads
// the named container from the "unity" section of the running program's config file and registers it
// on the real container. It reads the plain form the service's App.config uses: register elements with
// assembly-qualified type and mapTo names, an optional name, a singleton lifetime, and constructor
// params that depend on named registrations.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Unity;
using Unity.Injection;
using Unity.Lifetime;

namespace Microsoft.Practices.Unity.Configuration
{
    public static class UnityContainerExtensions
    {
        public static IUnityContainer LoadConfiguration(this IUnityContainer container, string containerName)
        {
            XElement unity = XDocument.Load(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile).Root.Element("unity");
            XElement named = unity.Elements("container").Single(c => (string)c.Attribute("name") == containerName);
            foreach (XElement register in named.Elements("register"))
            {
                Type from = Type.GetType((string)register.Attribute("type"), true);
                Type to = register.Attribute("mapTo") != null ? Type.GetType((string)register.Attribute("mapTo"), true) : from;
                List<InjectionMember> members = new List<InjectionMember>();
                XElement constructor = register.Element("constructor");
                if (constructor != null)
                {
                    XElement[] parameters = constructor.Elements("param").ToArray();
                    ConstructorInfo info = to.GetConstructors().Single(c => c.GetParameters().Select(p => p.Name)
                        .SequenceEqual(parameters.Select(p => (string)p.Attribute("name"))));
                    members.Add(new InjectionConstructor(info.GetParameters().Select((p, i) => (object)new ResolvedParameter(
                        p.ParameterType, (string)parameters[i].Elements("dependency").Select(d => d.Attribute("name")).FirstOrDefault()))
                        .ToArray()));
                }
                ITypeLifetimeManager lifetime = (string)register.Elements("lifetime").Select(l => l.Attribute("type")).FirstOrDefault() == "singleton"
                    ? new ContainerControlledLifetimeManager() : null;
                container.RegisterType(from, to, (string)register.Attribute("name"), lifetime, members.ToArray());
            }
            return container;
        }
    }
}
