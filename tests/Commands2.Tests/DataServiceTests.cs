extern alias Server;

using System;
using System.Data;
using System.IO;
using System.Linq;
using Server::Commands2.Web;
using Server::Commands2.Web.Services;
using Xunit;

namespace Commands2.Tests
{
    /// <summary>
    /// The branches of DataService that the endpoint can't reach, since every entity it passes
    /// arrives detached: insert and delete of an entity that the context already tracks.
    /// </summary>
    public class DataServiceTests
    {
        [Fact]
        public void InsertAndDeleteTakeAnEntityTheContextAlreadyTracks()
        {
            // The database of the web site, which the test command makes afresh.
            AppDomain.CurrentDomain.SetData("DataDirectory", Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../001_Commands2Web/src/App_Data")));
            using (var service = new TrackingDataService())
            {
                Task task = Task.CreateTask(0, "Feed the cat", 1, DateTime.Today, DateTime.Today);
                service.Context.Tasks.Attach(task);

                service.InsertTask(task);
                service.Context.SaveChanges();
                Assert.True(task.ID > 0);

                service.DeleteTask(task);
                Assert.Equal(EntityState.Deleted, task.EntityState);
                service.Context.SaveChanges();
                Assert.False(service.GetTasks().Any(t => t.ID == task.ID));
            }
        }

        private sealed class TrackingDataService : DataService
        {
            public TaskItCommandsEntities Context
            {
                get { return this.ObjectContext; }
            }
        }
    }
}
