/*
 * Defines the Entity Framework DbContext for the program and exposes one DbSet per entity type,
 * including the model classes in these files. Its constructor passes "name=BilliardsCEEntities",
 * so the connection string is read under that name from the application configuration, and Entity
 * Framework raises an error if no entry of that name exists. DataProvider.Ins.Data holds one
 * instance of this context.
 */
namespace Billiards_Manage_Software.Models
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;

    public class BilliardsCEEntities : DbContext
    {
        public BilliardsCEEntities()
            : base("name=BilliardsCEEntities")
        {
        }

        /// <summary>
        /// Entity Framework calls OnModelCreating only when it builds the model by Code First;
        /// throwing UnintentionalCodeFirstException here makes that path fail, so the context works
        /// only with a connection string that supplies model metadata.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }

        /// <summary>
        /// Each DbSet property is virtual, so derived types can override it.
        /// </summary>
        public virtual DbSet<Accumulate> Accumulates { get; set; }
        public virtual DbSet<CheckOut_Historys> CheckOut_Historys { get; set; }
        public virtual DbSet<Club_Info> Club_Info { get; set; }
        public virtual DbSet<Customer> Customers { get; set; }
        public virtual DbSet<Error_Users> Error_Users { get; set; }
        public virtual DbSet<Event_Discounts> Event_Discounts { get; set; }
        public virtual DbSet<Event_Register> Event_Register { get; set; }
        public virtual DbSet<Fixed_Cost> Fixed_Cost { get; set; }
        public virtual DbSet<Game_Orders> Game_Orders { get; set; }
        public virtual DbSet<League_Tournament> League_Tournament { get; set; }
        public virtual DbSet<Module_Access> Module_Access { get; set; }
        public virtual DbSet<Ouput_Orders> Ouput_Orders { get; set; }
        public virtual DbSet<Product_Categorys> Product_Categorys { get; set; }
        public virtual DbSet<Server_Accounts> Server_Accounts { get; set; }
        public virtual DbSet<Setting_Coms> Setting_Coms { get; set; }
        public virtual DbSet<Supplier> Suppliers { get; set; }
        public virtual DbSet<Table> Tables { get; set; }
        public virtual DbSet<TableType> TableTypes { get; set; }
        public virtual DbSet<Transform_Shifts> Transform_Shifts { get; set; }
        public virtual DbSet<Unit_Product> Unit_Product { get; set; }
        public virtual DbSet<User_Check_Errors> User_Check_Errors { get; set; }
        public virtual DbSet<User_Check_Times> User_Check_Times { get; set; }
        public virtual DbSet<UserRole> UserRoles { get; set; }
        public virtual DbSet<User> Users { get; set; }
        public virtual DbSet<Zone> Zones { get; set; }
        public virtual DbSet<Input_Orders> Input_Orders { get; set; }
        public virtual DbSet<Table_Detail_Prices> Table_Detail_Prices { get; set; }
        public virtual DbSet<Menu_Categorys> Menu_Categorys { get; set; }
    }
}
