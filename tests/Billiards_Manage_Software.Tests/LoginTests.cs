using System.Configuration;
using Billiards_Manage_Software.Models;
using Billiards_Manage_Software.ViewModels;
using Stubs;
using Xunit;

namespace Billiards_Manage_Software.Tests
{
    public class LoginTests
    {
        private static LoginWindowViewModels Login(int module, string account)
        {
            FakeContext data = FakeContext.Install();
            data.UserRoles.Add(new UserRole { Id = 2, Role_Name = "Thu ngân", Module_Access = "3,6," });
            data.Users.Add(new User { Id = 7, Account = "thu", Password = "123", Real_Name = "Lan", Role = 2 });
            LoginWindowViewModels vm = new LoginWindowViewModels { Module_Access = module, Account = account };
            vm.Id_Login = null; vm.Name_Login = null; vm.Id_Sale = null; vm.Name_Sale = null;
            return vm;
        }

        /// <summary>
        /// A login for the Sale module starts the shift: CheckOut and the goods receipt read both.
        /// </summary>
        [Fact]
        public void SaleLoginKeepsTheLoginAndTheShift()
        {
            LoginWindowViewModels vm = Login(6, "thu");
            Assert.Null(vm.Check_Login("123"));
            LoginWindowViewModels other = new LoginWindowViewModels();
            Assert.Equal(7, other.Id_Login);
            Assert.Equal("Lan", other.Name_Login);
            Assert.Equal(7, other.Id_Sale);
            Assert.Equal("Lan", other.Name_Sale);
        }

        [Fact]
        public void WrongPasswordOpensNothing()
        {
            LoginWindowViewModels vm = Login(3, "thu");
            Assert.Equal("Login_Wrong_Password", vm.Check_Login("12"));
            Assert.Null(vm.Id_Login);
        }

        [Fact]
        public void ModuleTheRoleLacksOpensNothing()
        {
            LoginWindowViewModels vm = Login(7, "thu");
            Assert.Equal("Login_No_Access", vm.Check_Login("123"));
            Assert.Null(vm.Id_Login);
            Assert.Null(vm.Id_Sale);
        }

        /// <summary>
        /// Module 0 (Employer) is listed by no role: any valid account opens it, and no shift starts.
        /// </summary>
        [Fact]
        public void ModuleZeroNeedsOnlyAValidAccount()
        {
            LoginWindowViewModels vm = Login(0, "thu");
            Assert.Null(vm.Check_Login("123"));
            Assert.Equal(7, vm.Id_Login);
            Assert.Null(vm.Id_Sale);
        }

        /// <summary>
        /// The licence server (here the refusing stand-in at the Licence_Server address) refuses:
        /// no registration is stored and nothing is saved.
        /// </summary>
        [Fact]
        public void RefusedRegistrationStoresNoAccount()
        {
            FakeContext data = FakeContext.Install();
            First_LoginViewModels vm = new First_LoginViewModels();
            using (new LicenceServer(ConfigurationManager.AppSettings["Licence_Server"]))
            {
                Assert.False(vm.Register());
            }
            Assert.Empty(data.Server_Accounts);
            Assert.Equal(0, data.Saves);
        }
    }
}
