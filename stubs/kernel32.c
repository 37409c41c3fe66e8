/* Stand-in for Kernel32: CreateMutex and ReleaseMutex, with names known within one process. */
#include <errno.h>
#include <pthread.h>
#include <stdlib.h>
#include <string.h>

typedef struct Mutex { char *name; pthread_t owner; struct Mutex *next; } Mutex;
static Mutex *mutexes;

void *CreateMutex(void *attributes, int initialOwner, const char *name)
{
	Mutex *m;
	for (m = mutexes; m; m = m->next)
		if (name && m->name && !strcmp(m->name, name)) { errno = 183; return m; }
	m = malloc(sizeof *m);
	*m = (Mutex){ name ? strdup(name) : NULL, initialOwner ? pthread_self() : 0, mutexes };
	mutexes = m;
	errno = 0;
	return m;
}

int ReleaseMutex(void *handle)
{
	Mutex *m = handle;
	if (m->owner != pthread_self()) return 0;
	m->owner = 0;
	return 1;
}
