/*
 * Deliberately deadlocks: two threads take the same two auto-reset events in opposite order, with
 * a pause in between, so each holds one and waits forever for the other, and EnterDeadlock never
 * returns.
 */
namespace MailClient.Utils;

public class DiningPhilosophers
{
	AutoResetEvent fork = new(true);
	AutoResetEvent knife = new(true);

	public void EnterDeadlock()
	{
		new Thread(Descartes) { Name = "Descartes" }.Start();

		// Do not join, because deadlock!
		Sokrates();
	}

	void Eat()
	{
		Thread.Sleep(100);
	}

	void Sokrates()
	{
		while (true)
		{
			fork.WaitOne();
			Thread.Sleep(200);

			knife.WaitOne();
			Eat(); // deadlock

			fork.Set();
			knife.Set();
		}
	}

	void Descartes()
	{
		while (true)
		{
			knife.WaitOne();
			Thread.Sleep(200);

			fork.WaitOne();
			Eat(); // deadlock

			knife.Set();
			fork.Set();
		}
	}
}
