using System;
using System.Data.Entity;
using System.Data.Entity.Core.Mapping;
using System.Data.Entity.Infrastructure;
using System.Linq;
using VELVORA.GEObüro.Domain;
using Xunit;

namespace VELVORA.Tests.Domain
{
    /// <summary>
    /// Builds the EF model of GEObueroModel as the context does (its sets plus its own
    /// OnModelCreating), for SQL Server but without a connection, and checks what it maps.
    /// </summary>
    public class GEObueroModelMappingTests
    {
        // The context connects only when it is first used, so it can be made here.
        private class Model : GEObueroModel
        {
            public void Configure(DbModelBuilder builder) => OnModelCreating(builder);
        }

        static readonly Lazy<DbModel> model = new Lazy<DbModel>(() =>
        {
            var builder = new DbModelBuilder();
            var entity = typeof(DbModelBuilder).GetMethod(nameof(DbModelBuilder.Entity));
            foreach (var set in typeof(GEObueroModel).GetProperties()
                .Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(DbSet<>)))
                entity.MakeGenericMethod(set.PropertyType.GetGenericArguments()[0]).Invoke(builder, null);
            using (var context = new Model())
                context.Configure(builder);
            return builder.Build(new DbProviderInfo("System.Data.SqlClient", "2008"));
        });

        static MappingFragment Fragment(string entity) => model.Value.ConceptualToStoreMapping.EntitySetMappings
            .SelectMany(s => s.EntityTypeMappings)
            .Single(m => m.EntityType.Name == entity)
            .Fragments.Single();

        // The order deletion job (AuftragLöschen) removes rows of these sets through the context.
        [Theory]
        [InlineData(typeof(GBSchätzung), "GBSchätzung")]
        [InlineData(typeof(C_GBKaufartikel), "_GBKaufartikel")]
        public void Entity_maps_to_its_table(Type entity, string table)
        {
            Assert.Equal(table, Fragment(entity.Name).StoreEntitySet.Table);
        }

        // The deletion job clears the estimate address; the column was renamed to #Adresse#Schätzung.
        [Fact]
        public void Key_property_maps_to_hash_column()
        {
            var mapping = Fragment(nameof(GBAuftrag)).PropertyMappings.OfType<ScalarPropertyMapping>()
                .Single(m => m.Property.Name == nameof(GBAuftrag.C_Adresse_Schätzung));
            Assert.Equal("#Adresse#Schätzung", mapping.Column.Name);
        }

        // A navigation that the model configuration does not tie to its key gets a column of EF's
        // own making (like GBAdresse1_ID), which the database does not have.
        [Fact]
        public void Every_table_column_belongs_to_a_mapped_property()
        {
            var invented = model.Value.ConceptualToStoreMapping.EntitySetMappings
                .SelectMany(s => s.EntityTypeMappings)
                .SelectMany(m => m.Fragments)
                .SelectMany(f => f.StoreEntitySet.ElementType.Properties.Select(c => c.Name)
                    .Except(f.PropertyMappings.OfType<ScalarPropertyMapping>().Select(p => p.Column.Name))
                    .Select(c => f.StoreEntitySet.Table + "." + c))
                .ToList();
            Assert.Empty(invented);
        }
    }
}
