/* Stand-in for the host centre that ACSelrotecNet connects to: a TCP listener on 127.0.0.1 that
   sends back every byte it receives, one connection at a time.
   Usage: hostcentre [port]   (default 2099, the port ACSelrotecNet uses)
   ACSelrotecNet finds it through COMMTYPE.INI ([TYPE] LAN=1) in the common data folder and the
   registry key HKLM\SOFTWARE\SELROTEC\Common\CenterInfo\NNN (IPAddress=127.0.0.1, PM=1). */
#include <arpa/inet.h>
#include <netinet/in.h>
#include <stdio.h>
#include <stdlib.h>
#include <sys/socket.h>
#include <unistd.h>

int main(int argc, char **argv)
{
    int port = argc > 1 ? atoi(argv[1]) : 2099;
    int server = socket(AF_INET, SOCK_STREAM, 0);
    int on = 1;
    struct sockaddr_in addr = { 0 };
    addr.sin_family = AF_INET;
    addr.sin_port = htons((unsigned short)port);
    addr.sin_addr.s_addr = htonl(INADDR_LOOPBACK);
    setsockopt(server, SOL_SOCKET, SO_REUSEADDR, &on, sizeof on);
    if (bind(server, (struct sockaddr *)&addr, sizeof addr) != 0 || listen(server, 8) != 0) {
        perror("hostcentre");
        return 1;
    }
    fprintf(stderr, "hostcentre: listening on 127.0.0.1:%d\n", port);
    for (;;) {
        int client = accept(server, NULL, NULL);
        if (client < 0) continue;
        char buf[4096];
        ssize_t n;
        while ((n = recv(client, buf, sizeof buf, 0)) > 0) {
            if (send(client, buf, (size_t)n, 0) != n) break;
        }
        close(client);
    }
}
