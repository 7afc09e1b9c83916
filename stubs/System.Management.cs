// Stand-in for the System.Management (WMI) assembly, whose Mono build throws
// NotImplementedException; it holds only the members that SystemInfo binds to and is found
// before the GAC's through MONO_PATH. Every query or class yields one object of its WMI class C,
// whose property P answers the environment variable WMI_<C>_<P> (null when unset);
// InvokeMethod prints "<C>.<Method>" and does nothing else.
using System;
using System.Collections;
using System.Reflection;

[assembly: AssemblyVersion("4.0.0.0")]

namespace System.Management
{
    public class ManagementBaseObject
    {
        internal string className;

        public object this[string propertyName]
        {
            // Values here are strings, or null for any name. WMI gives each property its own type
            // and throws ManagementException for a property the class lacks.
            get { return Environment.GetEnvironmentVariable("WMI_" + className + "_" + propertyName); }
        }

        public PropertyDataCollection Properties
        {
            get { return new PropertyDataCollection(this); }
        }
    }

    public class ManagementObject : ManagementBaseObject, IDisposable
    {
        /// <summary>
        /// Each Scope read gives a new ManagementScope and each Options read a new
        /// ConnectionOptions, so setting EnablePrivileges is lost. In System.Management the scope
        /// keeps its options and the setting holds.
        /// </summary>
        public ManagementScope Scope
        {
            get { return new ManagementScope(); }
        }

        public ManagementBaseObject InvokeMethod(string methodName, ManagementBaseObject inParameters, InvokeMethodOptions options)
        {
            Console.WriteLine(className + "." + methodName);
            return null;
        }

        public void Dispose()
        {
        }
    }

    public class ManagementClass : ManagementObject
    {
        public ManagementClass(string path)
        {
            className = path;
        }

        public ManagementObjectCollection GetInstances()
        {
            return new ManagementObjectCollection(className);
        }
    }

    public class ManagementScope
    {
        public ConnectionOptions Options
        {
            get { return new ConnectionOptions(); }
        }
    }

    public class ConnectionOptions
    {
        public bool EnablePrivileges { get; set; }
    }

    public class InvokeMethodOptions
    {
    }

    public class PropertyDataCollection
    {
        private ManagementBaseObject owner;

        internal PropertyDataCollection(ManagementBaseObject owner)
        {
            this.owner = owner;
        }

        public PropertyData this[string propertyName]
        {
            get { return new PropertyData(owner[propertyName]); }
        }
    }

    public class PropertyData
    {
        private object value;

        internal PropertyData(object value)
        {
            this.value = value;
        }

        public object Value
        {
            get { return value; }
        }
    }

    public class ObjectQuery
    {
        internal string className;

        // Takes a class name or a "SELECT * FROM <class>" query: the class is the last word.
        internal ObjectQuery(string query)
        {
            string[] words = query.Split(' ');
            className = words[words.Length - 1];
        }
    }

    public class SelectQuery : ObjectQuery
    {
        public SelectQuery(string queryOrClassName) : base(queryOrClassName)
        {
        }
    }

    public class ManagementObjectSearcher
    {
        private ObjectQuery query;

        public ManagementObjectSearcher(ObjectQuery query)
        {
            this.query = query;
        }

        public ManagementObjectSearcher(string queryString) : this(new ObjectQuery(queryString))
        {
        }

        public ManagementObjectCollection Get()
        {
            return new ManagementObjectCollection(query.className);
        }
    }

    public class ManagementObjectCollection
    {
        private string className;

        internal ManagementObjectCollection(string className)
        {
            this.className = className;
        }

        public ManagementObjectEnumerator GetEnumerator()
        {
            return new ManagementObjectEnumerator(className);
        }

        public class ManagementObjectEnumerator : IEnumerator, IDisposable
        {
            private ManagementObject current;
            private string className;

            internal ManagementObjectEnumerator(string className)
            {
                this.className = className;
            }

            public ManagementBaseObject Current
            {
                get { return current; }
            }

            object IEnumerator.Current
            {
                get { return current; }
            }

            public bool MoveNext()
            {
                if (current != null)
                    return false;
                current = new ManagementObject();
                current.className = className;
                return true;
            }

            public void Reset()
            {
                current = null;
            }

            public void Dispose()
            {
            }
        }
    }
}
