PSQL = PGPASSWORD=dts psql -qh 127.0.0.1 -U dts dts

build:
	mkdir -p src/bin
	mcs -t:library -out:src/bin/Index.dll -r:System.Web,System.Data,System.Configuration,System.Web.Extensions src/*.cs

start: build
	service postgresql start
	su postgres -c "psql -c \"create role dts login password 'dts'\" && createdb -O dts dts" && $(PSQL) -f db/schema.sql || true
	fastcgi-mono-server4 /applications=/:src /socket=tcp:127.0.0.1:9000 > fastcgi.log 2>&1 &
	-nginx -p $(CURDIR) -c nginx.conf 2> nginx.log

adduser:
	$(PSQL) -v id=$(ID) -v pass=$(PASS) -v start=$(START) -v end=$(END) -v key=$$(grep -oP 'Encryptkey" value="\K[^"]*' src/Web.config) -f db/adduser.sql

test: start
	bash tests/run.sh
