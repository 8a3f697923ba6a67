namespace StrokeProtocol.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.0.2-21205")]
    public sealed partial class wokewithsympt : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(wokewithsympt));
        
        string IMigrationMetadata.Id
        {
            get { return "201412091910502_wokewithsympt"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
