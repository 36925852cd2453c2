using System;
using Editor.Domain.Common;
using Privonex.MainSDK;
using Privonex.MainSDK.Models;
using Privonex.MainSDK.Models.DetailPermission;
using Xunit;

namespace Editor.Tests.Bll
{
    [Collection("Bll")]
    public class StartTests
    {
        [Fact]
        public void Paid_RefusesAPaidUserWhoseTermEnded()
        {
            ResPermissions tSaved = AccountService.Permissions;
            try
            {
                AccountService.Permissions = new ResPermissions { UT = EUserType.Package, CDate = DateTime.Today, EDate = DateTime.Today.AddDays(-1), Details = new PermissionShenmaEdit() };
                Assert.False(FeatureControlMgr.Permisson_WordEdit || AuthorityCodeDefinition.AuthorityExit || AuthenticationNoDecorations.TP());
            }
            finally
            {
                AccountService.Permissions = tSaved;
            }
        }
    }
}
