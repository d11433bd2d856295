using System;
using System.IO;
using System.Reflection;
using CommonComponents.GenericHost.ModuleInfrastructure;

namespace CommonComponents.GenericHost.Utilities
{
    /// <summary>
    /// Utility for loading assemblies.
    /// </summary>
    public static class AssemblyLoader
    {
        #region Assembly location resolution

        /// <summary>
        /// Loads the assembly described with given assemblyFile.
        /// </summary>
        /// <param name="assemblyInfo">the assembly info</param>
        /// <returns>the loaded assembly</returns>
        public static Assembly LoadAssembly( IServerModuleInfo assemblyInfo )
        {
            // A file path takes precedence; the assembly name is used only when no file is given.
            if( !string.IsNullOrEmpty( assemblyInfo.AssemblyFile ) )
            {
                return LoadAssembly( assemblyInfo.AssemblyFile );
            }
            else
            { 
                return LoadAssembly( assemblyInfo.AssemblyName ); 
            }
        }

        /// <summary>
        /// Loads the assembly described with given assemblyFile.
        /// </summary>
        /// <param name="assemblyFile">the assembly describing string</param>
        /// <returns>the loaded assembly</returns>
        public static Assembly LoadAssembly( string assemblyFile )
        {
            if( string.IsNullOrEmpty( assemblyFile ) ) 
                throw new ArgumentNullException( "assemblyFile" );

            //Check is full or relative path
            Uri pathUri = new Uri( assemblyFile, UriKind.RelativeOrAbsolute );
            if( !pathUri.IsAbsoluteUri ) 
                assemblyFile = Path.Combine( AppDomain.CurrentDomain.BaseDirectory, assemblyFile );

            //Load assembly from file
            Assembly assembly = null;
            // Any load failure, such as a missing file, a bad image or a security error, is
            // wrapped so callers only have to catch the module load exception; the original stays
            // as the inner exception.
            try
            {
                assembly = Assembly.LoadFrom( assemblyFile );
            }
            catch( Exception ex )
            {
                throw new ServerModuleLoadException( assemblyFile, ex.Message, ex );
            }

            return assembly;
        }

        /// <summary>
        /// Loads the specified assembly name.
        /// </summary>
        /// <param name="assemblyName">Name of the assembly.</param>
        /// <returns></returns>
        public static Assembly LoadAssembly( AssemblyName assemblyName )
        {
            // A null name is rejected before the load so it surfaces as an argument error rather
            // than a wrapped load failure.
            if( assemblyName == null ) throw new ArgumentNullException( "assemblyName" );

            //Load assembly from AssemblyName
            Assembly assembly = null;
            try
            {
                assembly = Assembly.Load( assemblyName );
            }
            catch( Exception ex )
            {
                throw new ServerModuleLoadException( assemblyName.FullName, ex.Message, ex );
            }

            return assembly;
        }

        #endregion // Assembly location resolution	
    }
}
