-- Schemat bazy db.sdf (plik SQLite): sqlite3 db.sdf < db.sql
create table users (id text primary key, [user] text, pass text);
create table games (id text primary key, name text, [desc] text, candel int, deleted int);
create table draws (id text primary key, [from] int, [to] int, [count] int, id_game text);
create table results (id text primary key, results text, date datetime, moon text, id_game text, id_draw text);
